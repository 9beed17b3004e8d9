/*
 * Holds a zombie's default attributes on a component, and toPlayer copies them into a Player.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour {

	public float speed;
	public float power;
	public float resistance;
	public float technical;
	public float selfesteem;

	public ZombieState.ZombieNames zombieName;

	/// <summary>
	/// The result keeps the fresh, empty gameStats from Player's default constructor.
	/// </summary>
	public Player toPlayer()
	{
		Player p = new Player ();
		p.speed = this.speed;
		p.power = this.power;
		p.resistance = this.resistance;
		p.technical = this.technical;
		p.selfesteem = this.selfesteem;
		
		p.zombieName = this.zombieName;

		return p;
	}
}
