/*
 * Runs the javelin event through Run, Throw, Air and Land stages on each EventLoop call. The
 * player's x position of 30 acts as a line. Reaching it without throwing, or crossing it after
 * release, calls a fault and later sets startFault through Invoke. The throw distance is the
 * javelin's x minus 30. It is written to roundTimes at landing, and the Land stage schedules
 * EndGameDelay so the base routine can finish the round and call EventEnd.
 */
using UnityEngine;

public class JavelinMaster : EventMaster {

	/// <summary>
	/// Every bird is reset on each Reset call.
	/// </summary>
	public bird[] birds;
	public float chargeDistance;
	public float slowMotionTimeScale;
	public float lastRoundDistance;
	public float longestDistance;

	private float previousAngle;

	private DataBoard distanceBoard;
	private DataBoard speedBoard;

	/// <summary>
	/// Makes the Land stage schedule EndGameDelay only once per attempt.
	/// </summary>
	private bool landed;

	protected override void Initialize() {
		distanceBoard = uiManager.dataBoardLeft;
		speedBoard = uiManager.dataBoardRight;
	}

	/// <summary>
	/// Every reset, full or partial, sends the player back to the Run stage.
	/// </summary>
	public override void Reset(bool fullReset){
		base.Reset (fullReset);
		landed = false;
		humanPlayer.currentThrowStage = ZombieState.ThrowStage.Run;
		for (int i = 0; i < birds.Length; i++) {
			birds[i].Reset ();
		}

		if (fullReset) {
			previousAngle = 0f;
		}
	}

	public override void ShowStartingUI(){
		distanceBoard.Align(DataBoard.DataBoardAlignment.Normal);
		distanceBoard.SetTitle(LocaleLoader.GetString("ui.distance"));
        distanceBoard = uiManager.dataBoardLeft;
		distanceBoard.SetDistance(0);
		distanceBoard.Activate();
		speedBoard.Align(DataBoard.DataBoardAlignment.Normal);
		speedBoard.SetTitle(LocaleLoader.GetString("ui.speed"));
		speedBoard = uiManager.dataBoardRight;
		speedBoard.Activate();
		speedBoard.SetSpeed(0);
		uiManager.angleDial.Show();
		uiManager.angleDial.gaugeValue = 0;
		uiManager.runningControls.Show();
		uiManager.runningControls.DeactivateRunning();
		uiManager.actionControls.Show();
		uiManager.actionControls.Deactivate();
    }

	public override void EventStart(){
        humanPlayer.currentThrowStage = ZombieState.ThrowStage.Run;
		uiManager.runningControls.ActivateRuninng();
		lastRoundDistance = 0;
		longestDistance = 0;
		GameMaster.CameraFollow.SetCameraPreset("Close");
        GameMaster.SetAllowPause(true);
	}

	public override void EventLoop(){
		// When noOneIsPLaying is raised, the attempt is faulted and jumped straight to Land
		// through InitFault, so the normal end-of-round delay follows.
		if (noOneIsPLaying) {
			noOneIsPLaying = false;
			gameMaster.GenericFault ();
			humanPlayer.Fault ();
			InitFault ();
			uiManager.actionControls.Hide ();
			uiManager.runningControls.Hide ();
			uiManager.angleDial.Hide ();
		}

		switch (humanPlayer.currentThrowStage) {
		case ZombieState.ThrowStage.Run:
            GameFlowManager.allowPauseCountdown = true;
            speedBoard.SetSpeed(humanPlayer.runningBehaviour.currentRunSpeed);
			// Throw starts once the player passes 30 - chargeDistance: with chargeDistance 8 that
			// is past x = 22, and time slows to 0.8.
			if (humanPlayer.position.x > 30f - chargeDistance) {
                GameMaster.targetTimeScale = 0.8f;
				humanPlayer.currentThrowStage = ZombieState.ThrowStage.Throw;
				uiManager.actionControls.Activate();
			}
			break;
		case ZombieState.ThrowStage.Throw:
            
			// While the player is still behind the line, a throw is either released or the aim is
			// updated.
			if (humanPlayer.position.x < 30f) {
				if (humanPlayer.throwingBehaviour.objectThrown) {
					humanPlayer.currentThrowStage = ZombieState.ThrowStage.Air;
					// The run speed is capped at decelerateThrowSpeed and running stops once the
					// javelin leaves the hand.
					humanPlayer.runningBehaviour.currentRunSpeed = Mathf.Min(humanPlayer.throwingBehaviour.decelerateThrowSpeed, humanPlayer.runningBehaviour.currentRunSpeed);
					humanPlayer.runningBehaviour.currentMode = ZombieRun.RunMode.Stop;
					uiManager.actionControls.Hide ();
					uiManager.runningControls.Hide ();
					GameMaster.CameraFollow.SwitchToJavelin();
					GameMaster.CameraFollow.SetCameraPreset("Far");
				} else {
                    // The speed board freezes while the throw is charging.
                    if (!humanPlayer.throwingBehaviour.chargingThrow)
                        speedBoard.SetSpeed(humanPlayer.runningBehaviour.currentRunSpeed);
                    
					uiManager.angleDial.gaugeValue = humanPlayer.throwingBehaviour.throwAngleRatio;
					previousAngle = humanPlayer.throwingBehaviour.currentThrowAngle;
				}
			} else {
				// Reaching the line without releasing causes a fault; the onFault check keeps it
				// from repeating every step, and startFault is set 2 s later.
				if (!humanPlayer.onFault){
					GameMaster.targetTimeScale = 1f;
					humanPlayer.runningBehaviour.currentMode = ZombieRun.RunMode.Normal;
					humanPlayer.runningBehaviour.currentRunSpeed = Mathf.Min(humanPlayer.throwingBehaviour.decelerateThrowSpeed, humanPlayer.runningBehaviour.currentRunSpeed);
					gameMaster.GenericFault ();
					humanPlayer.Fault ();
					Invoke ("StartFault", 2f);
					uiManager.actionControls.Hide();
					uiManager.runningControls.Hide();
					uiManager.angleDial.Hide();
				}
			}
			break;
		case ZombieState.ThrowStage.Air:
			GameMaster.targetTimeScale = 1f;
			if (GameFlowManager.allowPauseCountdown) {
				GameFlowManager.allowPauseCountdown = false;
			}
			
			// stopChecking is called on every Air step.
			gameMaster.stopChecking ();
			distanceBoard.Activate ();

			// Crossing the line after release is also a fault, here with a 0.5 s delay before
			// startFault.
			if (!humanPlayer.onFault) {
				if (humanPlayer.position.x > 30f) {
					gameMaster.GenericFault ();
					humanPlayer.Fault ();
					Invoke ("StartFault", 0.5f);
					uiManager.actionControls.Hide();
					uiManager.runningControls.Hide();
					uiManager.angleDial.Hide();
					
				}
			}


			// The board updates only while the javelin is past the line; otherwise it keeps its
			// last value.
			if (humanPlayer.throwingBehaviour.javelin.position.x - 30f > 0) {
                distanceBoard.SetDistance(humanPlayer.throwingBehaviour.javelin.position.x - 30f);
            }
				
			if (humanPlayer.throwingBehaviour.javelin.landed) {
				humanPlayer.currentThrowStage = ZombieState.ThrowStage.Land;
				// A faulted throw scores 0. Otherwise the score is the javelin's x minus 30,
				// floored at 0: x = 92.4 gives 62.4.
				if (humanPlayer.position.x > 30f || humanPlayer.onFault) {
					lastRoundDistance = 0f;
				} else {
					lastRoundDistance = Mathf.Max (0, humanPlayer.throwingBehaviour.javelin.transform.position.x - 30f);
				}
				// Unlike the hammer, currentRound indexes roundTimes here without clamping.
				humanPlayer.roundTimes [currentRound] = lastRoundDistance;
				longestDistance = humanPlayer.throwingBehaviour.longestThrow = Mathf.Max (humanPlayer.throwingBehaviour.longestThrow, lastRoundDistance);
			}
			break;
		case ZombieState.ThrowStage.Land:
			if (!landed) {
				landed = true;
				EndGameDelay (2f);
			}
			break;
		}
	}

	public override void HideAllHUD() {
		uiManager.runningControls.Hide();
		uiManager.actionControls.Hide();
		uiManager.angleDial.Hide();
	}

	/// <summary>
	/// In Run the action button stays disabled; in Throw it keeps whatever active state it had.
	/// </summary>
	public override void ShowMidGUI() {
		GameFlowManager.instance.statusBox.SetActive(true);
		uiManager.angleDial.Show();
		if (humanPlayer.currentThrowStage == ZombieState.ThrowStage.Run || humanPlayer.currentThrowStage == ZombieState.ThrowStage.Throw) {
			
			uiManager.runningControls.Show();
			uiManager.actionControls.Show();
			if (humanPlayer.currentThrowStage == ZombieState.ThrowStage.Run) {
				uiManager.actionControls.Deactivate();
			}
		}
	}

	private void InitFault() {
		humanPlayer.currentThrowStage = ZombieState.ThrowStage.Land;
	}

	public override void EventEnd(){
		// Ended is set only from round matchRounds - 1 on; earlier rounds leave the status Active.
		if (currentRound >= matchRounds - 1) {
			setCurrentStatus (EventStatus.Ended);
		} 
	}

	public override void EndRound() {
		
	}
}
