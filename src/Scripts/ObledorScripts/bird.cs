/*
 * A bird prop that stays kinematic at its Awake position until a collider tagged ThrowObjet enters
 * its trigger. It then plays its sound, becomes dynamic, takes `force` as an impulse and sets the
 * animator's die flag. Reset restores position, velocity and animation.
 */
using UnityEngine;

public class bird : MonoBehaviour
{

    public Vector2 force;
    Vector2 originalPOS;
    Animator anim;

    private void Awake()
    {
        this.GetComponent<Rigidbody2D>().isKinematic = true;
        originalPOS = this.transform.position;
        anim = this.GetComponent<Animator>();

    }

    public void Reset()
    {
        this.GetComponent<Rigidbody2D>().isKinematic = true;
        this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        this.transform.position = originalPOS;
        anim.SetBool("die", false);
    }

	void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.CompareTag("ThrowObjet")==true) {
            SoundManager.Instance.playSFX(this.GetComponent<AudioSource>());
            this.GetComponent<Rigidbody2D>().isKinematic = false;
            this.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Impulse);
            anim.SetBool("die", true);
        }
	}

}
