/*
 * Knocks the hurdle down when a zombie in the same lane touches it without clearing it, meaning it
 * is not jumping or is lower than the box top scaled by its jump difficulty. Reset stands the
 * hurdle back up.
 */
using UnityEngine;

public class Hurdle : MonoBehaviour
{

	public bool down;
	public int senda;
	public int poss;

	BoxCollider2D collisionBox;

	public void Awake()
	{
		 collisionBox = GetComponent <BoxCollider2D> ();
	}

	public void Reset()
	{
		down = false;
		this.GetComponent<Animator>().SetBool("Down", false);

		collisionBox = GetComponent <BoxCollider2D> ();
	}

	void OnTriggerStay2D(Collider2D other)
	{
		ZombieState state = other.GetComponent<ZombieState>();
		// Once the hurdle is down, further contact is ignored until Reset runs.
		if(!down && state.mySenda == senda)
		{
			if(!state.jumpingBehaviour.jumping || (state.jumpingBehaviour.GetCurrentJumpHeight() < collisionBox.bounds.max.y * state.jumpingBehaviour.hurdleJumpDifficulty))
			{
				state.jumpingBehaviour.ColisionConValla();
				down = true;
			  this.GetComponent<Animator>().SetBool("Down", true);
			}

		}
	}
}
