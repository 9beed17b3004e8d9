/*
 * Plays footsteps from a coroutine started in Start, spaced by stepSpeed divided by the skeleton's
 * time scale. It polls every half second while the scale is 0.5 or less and stops once finish is
 * set.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
public class ZombieSFXManager : MonoBehaviour {

	public ZombieSkeletonAnimator skel;
	public float stepSpeed;
	public FxManagment steps;
	public bool finish;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(DoStepsSounds());
	}

	void OnDisable()
	{
		stop();
	}

	public IEnumerator DoStepsSounds()
	{
		while (!finish)
		{
			if (skel.GetTimeScale()>0.5f)
			{
				float nextStep = stepSpeed/skel.GetTimeScale();
				steps.PlayStep();
				yield return new WaitForSeconds(nextStep);
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}

		}
	}

	public void stop()
	{
		finish = true;
	}
}
