/*
 * Handles the human player's javelin and hammer throws in FixedUpdate; AI-controlled zombies are
 * ignored here. For the javelin, holding the middle input or S captures the run speed and raises
 * the throw angle each step. Letting go snaps the angle into one of a few fixed bands with a
 * distance factor, and the release follows after a delay. For the hammer, alternating left and
 * right presses build a rotation speed that decays every step. Spinning starts above a speed
 * ratio, and the throw goes out on the middle input, or as a failure on timeout, low speed or a
 * backward direction. Reset must run before each attempt.
 */
using UnityEngine;
using System.Collections;

public class ZombieThrow : MonoBehaviour {
	public float			throwPower = 1.0f;
	public ThrownObjectBehaviour javelin;
	public float			javelinThrowDelay;
	public ThrownObjectBehaviour hammer;
	public float			decelerateThrowSpeed;
	public bool				objectThrown;

	public float			minThrowAngle, maxThrowAngle;
	public float			throwAngleIncreaseRate;
	public float			currentThrowAngle;
	public float			longestThrow;
	public AnimationCurve			learningCurve;
	
	private float			currentRotation = 0.0f, rotationSpeed = 0.0f;
	private bool		spinning;
	public			bool		readyToThrow;
	public			bool		spinFail = false;
	public 			float		spinAdvanceDistance;
	public			float		autoFailTime;
	public float spinTime = 0.0f;

	public int		spinsBeforeLock = 3;
	public float	rotationIncrement, rotationDecrement;
	public float	minRotationSpeed, maxRotationSpeed;
	public float	spinStartSpeedThreshold = 0.35f, spinFailSpeedThreshold = 0.2f;

	public float	rotationToHammerVelocity;
	public float lastThrowSpeed;

// ******** Training datas **********
	public int racesPlayed;
	private float lastRunSpeed;
//  ***********************************

	public float throwAngleRatio { // between zero and one
		// Example: min 10, max 70, current 40 gives 0.5.
		get { return (currentThrowAngle - minThrowAngle) / (maxThrowAngle - minThrowAngle);
		}
	}
	
	public float hammerThrowRotation { // between zero and a full turn
		// Wraps the rotation into [0,360). Example: 770 gives 770 - 720 = 50, and -30 gives -30 +
		// 360 = 330.
		get { return currentRotation - 360 * Mathf.FloorToInt(currentRotation / 360.0f);
		}
	}

	public float rotationSpeedRatio {
		// Normalized spin speed, compared against spinStartSpeedThreshold in AccelerateSpin and
		// spinFailSpeedThreshold while spinning.
		get { return (rotationSpeed - minRotationSpeed) / (maxRotationSpeed - minRotationSpeed);
		}
	}

	private ZombieState.ExpectedInput	nextInput;
	private ZombieState			myState;
	public bool chargingThrow;

	void Awake() {
		myState = GetComponent<ZombieState>();
	}




	public void Reset() {
		objectThrown = false;
		chargingThrow = false;
		spinning = false;
		readyToThrow = false;
		spinFail = false;
		spinTime = 0.0f;
		currentThrowAngle = minThrowAngle;
		currentRotation = 0.0f;
		rotationSpeed = 0.0f;
		nextInput = ZombieState.ExpectedInput.None;
		// In debug builds, the name "trained" forces a full learning curve and a training factor
		// of 1. Otherwise racesPlayed is the saved round count plus one, and racesPlayed/100 later
		// feeds learningCurve at hammer release.
		if (Debug.isDebugBuild && SaveData.Instance.PlayerName.ToLower().Equals("trained")) {
			racesPlayed = 100;	// UBER Trained!!!
			SaveData.Instance.TrainingPenalization = 1;
		} else {
			racesPlayed = SaveData.Instance.GetDisciplineTimes((int)GameMaster.CurrentGameMode).roundCount + 1;
		}
		
       	// The javelin is shown and follows the grab target from the start; the hammer is only
       	// reset here and is shown at release.
       	if(GameMaster.CurrentGameMode==GameMaster.GameMode.javelinThrow){
            javelin.Show();
            javelin.followGrabTarget = true;
            javelin.Reset();
       	}else if (GameMaster.CurrentGameMode == GameMaster.GameMode.hammerThrow) {
			hammer.Reset();
		}
	}

	

	/// <summary>
	/// Waits javelinThrowDelay after the input is let go before handing power, angle and distance
	/// factor to the javelin.
	/// </summary>
	private IEnumerator JavelinThrow(float power, float angle, float penalizacion){
		yield return new WaitForSeconds(javelinThrowDelay);
		javelin.Release(power, angle, penalizacion);
		
	}
	
	void FixedUpdate() {
		if (GameFlowManager.CurrentFlowStatus == GameFlowManager.FlowStatus.Paused) {
			return;
		}
		
		
		if (!myState.AIControlled && GameMaster.CurrentGameMode == GameMaster.GameMode.javelinThrow &&
		           myState.currentThrowStage == ZombieState.ThrowStage.Throw) {
			if (chargingThrow) {
				// Steps by throwAngleIncreaseRate on every fixed update, not scaled by time, and
				// stops at maxThrowAngle.
				currentThrowAngle = Mathf.MoveTowards(currentThrowAngle, maxThrowAngle, throwAngleIncreaseRate);
				if (!(GameMaster.GetMiddleInput 
				      || Input.GetKey(KeyCode.S)
				      )) {
					Log.E("Grados actuales: "+ currentThrowAngle.ToString()	);
					float	proporcionDistanciaPenalization = 1.0f;
					// Bands: 25–35 becomes 10 with 0.9; above 35 up to 40 becomes 15 with full
					// distance; above 40 up to 60 becomes 20 with 0.9; above 60 becomes 40 with
					// 0.55; below 25 becomes 5 with 0.55. Example: letting go at 38 gives 15 and
					// 1.0.
					if(currentThrowAngle <= 60 && currentThrowAngle >= 25){
						if (currentThrowAngle <= 35) {
							Log.E("tiro con beneficio de 15 grados BAJO");
							currentThrowAngle = 10;
							proporcionDistanciaPenalization = 0.9f;
						} else if(currentThrowAngle <= 40){
							Log.E("tiro con beneficio de 20 grados ULTRAMEDIO");
							currentThrowAngle = 15;
							proporcionDistanciaPenalization = 1.0f;
						} else if(currentThrowAngle <= 60){
							Log.E("tiro con beneficio de 25 grados ALTO");
							currentThrowAngle = 20;
							proporcionDistanciaPenalization = 0.9f;
						}
						
					}else if(currentThrowAngle >= 45){
						Log.E("tiro con penalizacion por alto");
						currentThrowAngle = 40;
						proporcionDistanciaPenalization = 0.55f;
					} else if(currentThrowAngle <= 25){
						Log.E("tiro con penalizacion por bajo");
						currentThrowAngle = 5;
						proporcionDistanciaPenalization = 0.55f;
					}
					// Magia
					StartCoroutine(JavelinThrow(lastRunSpeed * throwPower, currentThrowAngle,proporcionDistanciaPenalization));
					objectThrown = true;
					chargingThrow = false;
					if(myState.currentName == ZombieState.ZombieNames.Bones || myState.currentName == ZombieState.ZombieNames.Gary)
					{
						myState.zombieAnimator.SetTimeScale(0.3f);
					}
					myState.zombieAnimator.ThrowJavelin();
				}
			} else if (GameMaster.GetMiddleInput || Input.GetKey(KeyCode.S)) {
				// Speed is captured on the first press. The runner then switches to Normal mode
				// with deceleration 30, so it slows while the throw charges.
				lastRunSpeed = myState.runningBehaviour.currentRunSpeed;
				chargingThrow = true;
				myState.runningBehaviour.currentMode = ZombieRun.RunMode.Normal;
				myState.runningBehaviour.deceleration = 30f;
			}
		} else if (!myState.AIControlled && GameMaster.CurrentGameMode == GameMaster.GameMode.hammerThrow) {
			if (myState.currentThrowStage == ZombieState.ThrowStage.Spin) {
				// nextInput enforces alternation: left is refused right after an accepted left,
				// and right right after an accepted right. From None, either side may start. Each
				// accepted press calls AccelerateSpin.
				if ((GameMaster.GetLeftRunInputPressed(true) || Input.GetKeyDown(KeyCode.A)) && nextInput != ZombieState.ExpectedInput.Right) {
					GameMaster.instance.isHumanPlaying = true;
                    nextInput = ZombieState.ExpectedInput.Right;
					AccelerateSpin();
				} else if (GameMaster.GetRightRunInputPressed(true) || Input.GetKeyDown(KeyCode.D)) {
					if (nextInput != ZombieState.ExpectedInput.Left) {
						GameMaster.instance.isHumanPlaying = true;
                        nextInput = ZombieState.ExpectedInput.Left;
						AccelerateSpin();
					}
				}
				
				// Decay floors at minRotationSpeed while above it, and at 0 once at or below it.
				// Example: min 100, speed 105, step 10 gives 100; the next step floors at 0 and
				// gives 90.
				rotationSpeed = Mathf.Max(rotationSpeed - (rotationDecrement * Time.fixedDeltaTime), 
				                          rotationSpeed > minRotationSpeed ? minRotationSpeed : 0.0f);

				
				// When the hammer master reports nobody playing, the hammer is dropped at a fixed
				// speed of 5 as a failed spin.
				if(GameMaster.instance.hammerMaster.noOneIsPLaying){
					GameMaster.instance.hammerMaster.HideUI();
					myState.currentThrowStage = ZombieState.ThrowStage.Throw;
					myState.zombieAnimator.FailHammer();
					hammer.Show();
					hammer.Teleport(transform.position + new Vector3(0,1.0f,0));
			       	lastThrowSpeed =  5;
					hammer.Release(new Vector2(-0.7f, -0.2f) * lastThrowSpeed);
					objectThrown = true;
					spinFail = true;
				}
				
				
				if (spinning) {
					// Animation speed follows rotation speed, and the body advances so it covers
					// spinAdvanceDistance over autoFailTime.
					myState.zombieAnimator.SetTimeScale(rotationSpeed / 1000.0f);
					currentRotation += rotationSpeed * Time.fixedDeltaTime;
					spinTime += Time.fixedDeltaTime;
					transform.Translate(Vector3.right * (spinAdvanceDistance / autoFailTime) * Time.fixedDeltaTime);
					// Timeout and too low a speed ratio both fail and set readyToThrow. Passing
					// spinsBeforeLock full turns (absolute rotation) sets readyToThrow once, with
					// a crouch.
					if(spinTime > autoFailTime){
						spinFail = true;
						readyToThrow = true;
					}
					else if (rotationSpeedRatio < spinFailSpeedThreshold) {
						spinFail = true;
						readyToThrow = true;
					}
					else if (Mathf.Abs(currentRotation) > (360 * spinsBeforeLock) && !readyToThrow) {
						myState.zombieAnimator.HammerCrouch();
						readyToThrow = true;
					}
				}
			} else if (myState.currentThrowStage == ZombieState.ThrowStage.Throw) {
				// The throw stage keeps the same alternating input, decay, advance and timeout as
				// the spin stage.
				if ((GameMaster.GetLeftRunInputPressed(true) || Input.GetKeyDown(KeyCode.A)) && nextInput != ZombieState.ExpectedInput.Right) {
					GameMaster.instance.isHumanPlaying = true;
                    nextInput = ZombieState.ExpectedInput.Right;
					AccelerateSpin();
				} else if (GameMaster.GetRightRunInputPressed(true) || Input.GetKeyDown(KeyCode.D)) {
					if (nextInput != ZombieState.ExpectedInput.Left) {
						GameMaster.instance.isHumanPlaying = true;
                        nextInput = ZombieState.ExpectedInput.Left;
						AccelerateSpin();
					}
				}
				rotationSpeed = Mathf.Max(rotationSpeed - (rotationDecrement * Time.fixedDeltaTime),
				                          rotationSpeed > minRotationSpeed ? minRotationSpeed : 0);
				myState.zombieAnimator.SetTimeScale(rotationSpeed / 1000.0f);
				currentRotation += rotationSpeed * Time.fixedDeltaTime;
				transform.Translate(Vector3.right * (spinAdvanceDistance / autoFailTime) * Time.fixedDeltaTime);
				spinTime += Time.fixedDeltaTime;
				if (spinTime > autoFailTime) {
					spinFail = true;
				}
				// A failed hammer is released along a fixed vector at 10; lastThrowSpeed still
				// records the rotation-based value.
				if (spinFail){
					myState.zombieAnimator.FailHammer();
					GameMaster.instance.GenericFault();
					hammer.Show();
					hammer.Teleport(transform.position + new Vector3(0,1.0f,0));

			        lastThrowSpeed = rotationSpeed * rotationToHammerVelocity;
					hammer.Release(new Vector2(-0.7f, -0.2f) * 10.0f);
					objectThrown = true;
                }
				  else if (GameMaster.GetMiddleInputPressed(true) || Input.GetKey(KeyCode.S)) {
					// (1.5,1,0) is turned about Y by the rotation and normalized, so x is about
					// 0.83·cos(rotation). Example: 0° gives (0.83,0.55); beyond about 76° up to
					// about 284°, x falls below 0.2 and the throw fails backward.
					Vector2 throwDirection = (Quaternion.Euler(0, currentRotation, 0) * new Vector3(1.5f, 1, 0)).normalized;
					lastThrowSpeed = rotationSpeed * rotationToHammerVelocity;
					if (throwDirection.x < 0.2f) {
                        spinFail = true;
						throwDirection = new Vector2(-0.4f, 0.4f);
						lastThrowSpeed = 10f;
						// Flip is true when the hammer's x scale is not positive. A failed throw
						// forces it negative, and a good one forces it positive.
						if(!Flip()){
							hammer.gameObject.transform.localScale = new Vector3(hammer.gameObject.transform.localScale.x*-1,hammer.gameObject.transform.localScale.y,hammer.gameObject.transform.localScale.z);
						}
						GameMaster.instance.GenericFault();
						myState.zombieAnimator.FailHammer();
					}else{
						if(Flip()){
							hammer.gameObject.transform.localScale = new Vector3(hammer.gameObject.transform.localScale.x*-1,hammer.gameObject.transform.localScale.y,hammer.gameObject.transform.localScale.z);
						}
						myState.zombieAnimator.HammerThrow();
					}
					hammer.Show();
					hammer.Teleport(transform.position + new Vector3(0,1.0f,0));
					// Final velocity is direction × rotation-based speed × TrainingPenalization ×
					// learningCurve(racesPlayed/100). Example: 100 races samples the curve at 1.
					hammer.Release(throwDirection * (lastThrowSpeed) * SaveData.Instance.TrainingPenalization * myState.throwingBehaviour.learningCurve.Evaluate(racesPlayed / 100.0f));
					objectThrown = true;
				}

			}
		}
	}
	
	void AccelerateSpin() {
		// Clamping means the first press lifts speed from 0 straight to at least minRotationSpeed.
		rotationSpeed = Mathf.Clamp(rotationSpeed + rotationIncrement, 
		                            minRotationSpeed, maxRotationSpeed);
		if (!spinning) {
			// Spinning starts only before a throw and once the ratio exceeds
			// spinStartSpeedThreshold.
			if (!objectThrown && rotationSpeedRatio > spinStartSpeedThreshold) {
				spinning = true;
				myState.zombieAnimator.BeginHammerSpin();
			}
		}
	}
	private bool Flip () {
		if (hammer.transform.localScale.x > 0f) {
			return false;
		}
		return true;
	}
}
