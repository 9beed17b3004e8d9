/*
 * Drives a zombie's Animator from the current game mode and flow: Reset poses it for the
 * discipline, the one-shot methods fire named triggers for race events, and Run feeds a smoothed
 * speed that FixedUpdate pushes into the animator as blend parameters. FixedUpdate also halts
 * playback by setting the animator speed to zero while frozen, paused or in menus. In the editor,
 * OnValidate pushes the sorting layer onto every renderer under the object.
 */
using UnityEngine;

public class ZombieAnimator : MonoBehaviour {
	public AnimationCurve runSpeedCurve;
	public AnimationCurve sprintSpeedCurve;
	public bool alwaysPlayAnimations = false;
	public bool freezeAnimations = false;
	public Animator animator;
	
	public string sortingLayer;

	public Vector2 multiLaneOffset;
	public Vector2 singleLaneOffset;
	public Vector2 poleVaultOffset;
	private float smoothSpeed;

	/// <summary>
	/// Activates each object while visiting it and then restores its own activeSelf flag, so
	/// inactive branches are still reached and the hierarchy ends with the active states it started
	/// with.
	/// </summary>
	private void RecursiveSorting(Transform child){
		bool isActive = child.gameObject.activeSelf;
		child.gameObject.SetActive (true);
		Renderer childRenderer = child.GetComponent<Renderer>();
		if (childRenderer != null) {
			childRenderer.sortingLayerName = sortingLayer;
		}
		for (int i = 0; i < child.childCount; i++) {
			RecursiveSorting (child.GetChild (i));
		}
		child.gameObject.SetActive (isActive);
	}

	void OnValidate(){
		RecursiveSorting (transform);
	}

	public void Reset(){
		freezeAnimations = false;
		// Sólo lanzamos los triggers si está instanciado para evitar problemas
		// con los on-off de las estelas multiples al cambiar el tipo sobredibujado en el canvas
		if(gameObject.activeInHierarchy){
			// Each mode fires its ready trigger and clears triggers that could still be pending
			// from an earlier attempt, so they do not fire after the reset, then moves the model
			// to that mode's local offset.
			switch(GameMaster.CurrentGameMode){
			case GameMaster.GameMode.sprint100:
			case GameMaster.GameMode.sprint400:
				case GameMaster.GameMode.hurdling110:
				animator.SetTrigger ("ReadyRace");
				animator.ResetTrigger ("StartRun");
				animator.ResetTrigger ("EndRun");
				animator.ResetTrigger ("HurdleJump");
				transform.localPosition = multiLaneOffset;
				break;
			case GameMaster.GameMode.longJump:
				animator.SetTrigger ("ReadyLongJump");
				transform.localPosition = singleLaneOffset;
				break;
			case GameMaster.GameMode.poleVault:
				animator.ResetTrigger("PoleLift");
				animator.ResetTrigger("PoleVault");
				animator.ResetTrigger("PoleVaultFail");
				animator.ResetTrigger("PoleRelease");
				animator.SetTrigger("ReadyVault");
				transform.localPosition = poleVaultOffset;
				break;
			case GameMaster.GameMode.javelinThrow:
				animator.ResetTrigger("ThrowJavelin");
				animator.SetTrigger ("ReadyJavelin");
				transform.localPosition = singleLaneOffset;
				break;
			case GameMaster.GameMode.hammerThrow:
				animator.ResetTrigger("ReadyVault");
				animator.ResetTrigger("HammerBeginSpin");
				animator.ResetTrigger("HammerCrouch");
				animator.ResetTrigger("ThrowHammer");
				animator.ResetTrigger("FailHammer");
				animator.SetTrigger ("ReadyHammer");
				transform.localPosition = singleLaneOffset;
				break;
			}
		}
		// Cleared even when the object is inactive, so the next Run smooths up from zero.
		smoothSpeed = 0;
	}

	public void StartRace(){
		if(gameObject.activeInHierarchy){
			// Only the running events have a start trigger; the other modes fire nothing here.
			switch(GameMaster.CurrentGameMode){
			case GameMaster.GameMode.sprint100:
			case GameMaster.GameMode.sprint400:
			case GameMaster.GameMode.hurdling110:
				animator.SetTrigger("StartRun");
				break;
			case GameMaster.GameMode.longJump:

				break;
			case GameMaster.GameMode.poleVault:

				break;
			case GameMaster.GameMode.javelinThrow:

				break;
			case GameMaster.GameMode.hammerThrow:

				break;

			}
		} 
	}

	public void DemoAutoRun(){
		animator.SetTrigger ("DemoRun");
	}

	public void EndRace(){
		animator.SetTrigger("EndRun");
	}

	public void FailLongJump(){
		animator.SetTrigger("LongJumpFail");
	}
	public void StartLongJump(){
		animator.SetTrigger("LongJump");
	}
	public void LandLongJump(){
		animator.SetTrigger("LongJumpLand");
	}
	public void JumpHurdle(){
		animator.SetTrigger("HurdleJump");
	}
	public void ThrowJavelin(){
		animator.SetTrigger("ThrowJavelin");
	}

	public void BeginHammerSpin(){
		animator.SetTrigger("HammerBeginSpin");
	}

	public void HammerCrouch(){
		animator.SetTrigger("HammerCrouch");
	}

	public void HammerThrow(){
		animator.SetTrigger("ThrowHammer");
	}

	public void FailHammer(){
		animator.SetTrigger("FailHammer");
	}
	
	public void LiftPole(){
		animator.SetTrigger("PoleLift");
	}

	public void Vault(){
		animator.SetTrigger("PoleVault");
	}

	public void FailVault(){
		animator.SetTrigger("PoleVaultFail");
	}

	public void VaultReleasePole(){
		animator.SetTrigger("PoleRelease");
	}

	public void Run(float speed){
		// Lerping from the new speed toward the old one by 0.2 keeps 80% of the new value:
		// starting at 0, two calls with 10 give 8 and then 9.6. The result reaches the animator
		// only on the next FixedUpdate.
		smoothSpeed = Mathf.Lerp (speed, smoothSpeed, 0.2f);
	}

	public void Won(){
		animator.SetTrigger ("Won");
	}

	public void Lost(){
		animator.SetTrigger ("Lost");
	}
	void FixedUpdate(){
		
		// alwaysPlayAnimations overrides pause and menu, but not freezeAnimations.
		if (freezeAnimations || (!alwaysPlayAnimations && (GameMaster.isPaused || GameFlowManager.CurrentFlowStatus == GameFlowManager.FlowStatus.InMenu))) {
			animator.speed = 0;
		} else {
			animator.speed = 1;
			animator.SetFloat ("RunAnimSpeed", runSpeedCurve.Evaluate (smoothSpeed));
			animator.SetFloat ("SprintAnimSpeed", sprintSpeedCurve.Evaluate (smoothSpeed));
			animator.SetFloat ("RunSpeed", smoothSpeed);
		}
	}
}
