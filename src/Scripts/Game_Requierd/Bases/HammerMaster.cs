/*
 * Runs the hammer throw by moving humanPlayer.currentThrowStage through Spin, Throw, Air and Land
 * on each EventLoop call. Each stage reads the player's throwingBehaviour and drives the gauges,
 * boards, controls and camera. At Land it schedules EndGameDelay, and the base EventRoutine then
 * calls EventEnd, which marks the match Ended once the last round is reached. Reset,
 * ShowStartingUI and ShowMidGUI put the HUD into the right state for a fresh attempt or for
 * resuming from a pause.
 */
using UnityEngine;

public class HammerMaster : EventMaster {
	
	public float slowMotionTimeScale;

	private float lastRoundDistance;
	private float longestDistance;
	private float previousAngle;
	private float previousSpeed;

	private DataBoard distanceBoard;
	private DataBoard speedBoard;

	/// <summary>
	/// Makes the Land stage schedule EndGameDelay only once; Reset clears it.
	/// </summary>
	private bool gameEnded;

	protected override void Initialize (){
		distanceBoard = uiManager.dataBoardLeft;
	}

	/// <summary>
	/// The stamina gauge is zeroed on every reset; the stored angle and speed clear only on a full
	/// reset.
	/// </summary>
	public override void Reset(bool fullReset){
		base.Reset (fullReset);
		gameEnded = false;
		uiManager.staminaBar.gaugeValue = 0;
        noOneIsPLaying = false;
        if (fullReset) {
			previousAngle = 0;
			previousSpeed = 0;
		}
	}

	public override void ShowStartingUI(){
		uiManager.hammerSpin.Show();
		uiManager.hammerSpin.gaugeValue = 0;
		uiManager.runningControls.Show();
		uiManager.actionControls.Show();
		// Controls are shown but disabled here; EventStart enables running, and the Spin stage
		// enables the action button.
		uiManager.actionControls.Deactivate();
		uiManager.runningControls.DeactivateRunning();
		uiManager.staminaBar.Show();
		distanceBoard.Activate();
		distanceBoard.Align(DataBoard.DataBoardAlignment.Center);
		distanceBoard.SetTitle(LocaleLoader.GetString("ui.distance"));
		distanceBoard.SetDistance(0);

    }

	public override void EventStart(){

        // The hammer event starts at Spin, not at Run.
        humanPlayer.currentThrowStage = ZombieState.ThrowStage.Spin;
        noOneIsPLaying = false;
		uiManager.runningControls.ActivateRuninng();
		lastRoundDistance = 0;
		longestDistance = 0;
		GameMaster.CameraFollow.SetCameraPreset("Close");
        GameMaster.SetAllowPause(true);
	}

	public override void EventLoop(){

        // The spin gauge follows the hammer rotation on every step, whatever the stage.
        uiManager.hammerSpin.gaugeValue = humanPlayer.throwingBehaviour.hammerThrowRotation;
		switch (humanPlayer.currentThrowStage) {

		case ZombieState.ThrowStage.Spin:
            GameFlowManager.allowPauseCountdown = true;
                uiManager.staminaBar.gaugeValue = humanPlayer.throwingBehaviour.rotationSpeedRatio;
			// The action button is enabled only once the spin is ready, and the stage then moves
			// to Throw.
			if (humanPlayer.throwingBehaviour.readyToThrow) {
				uiManager.actionControls.Activate ();
				humanPlayer.currentThrowStage = ZombieState.ThrowStage.Throw;
			}
			break;

		case ZombieState.ThrowStage.Throw:
            uiManager.staminaBar.gaugeValue = humanPlayer.throwingBehaviour.rotationSpeedRatio;
            if (humanPlayer.throwingBehaviour.objectThrown) {
				previousAngle = humanPlayer.throwingBehaviour.hammerThrowRotation;
                distanceBoard.SetNumber(0);
                distanceBoard.Activate();
                humanPlayer.currentThrowStage = ZombieState.ThrowStage.Air;
				uiManager.actionControls.Hide();
				uiManager.runningControls.Hide();
				// After a failed spin the camera stays on the player instead of following the
				// hammer.
				if (!humanPlayer.throwingBehaviour.spinFail) {
					GameMaster.CameraFollow.SwitchToHammer();
					GameMaster.CameraFollow.SetCameraPreset("Far");
				}
			}
			break;
		case ZombieState.ThrowStage.Air:
			GameFlowManager.allowPauseCountdown = false;
            GameMaster.targetTimeScale = 1f;
            // The distance is the hammer's x minus 4, floored at 0: x = 61.5 shows 57.5, and x = 3
            // shows 0.
            if (humanPlayer.throwingBehaviour.hammer.position.x - 4f > 0)
                distanceBoard.SetDistance(humanPlayer.throwingBehaviour.hammer.position.x - 4f);
            else
                distanceBoard.SetDistance(0);
			if (humanPlayer.throwingBehaviour.hammer.landed) {
				humanPlayer.currentThrowStage = ZombieState.ThrowStage.Land;
				lastRoundDistance = Mathf.Max (0, humanPlayer.throwingBehaviour.hammer.position.x - 4f);
				// The round is clamped to 0..4 before it indexes roundTimes, so any round past 4
				// writes into slot 4.
				currentRound = Mathf.Clamp (currentRound, 0, 4);
				humanPlayer.roundTimes [currentRound] = lastRoundDistance;
				// longestThrow keeps the best distance across rounds, and longestDistance mirrors
				// it.
				longestDistance = humanPlayer.throwingBehaviour.longestThrow = Mathf.Max (humanPlayer.throwingBehaviour.longestThrow, lastRoundDistance);
			}
			break;
		case ZombieState.ThrowStage.Land:
			// Land runs every step until the loop ends; the flag keeps the delay and the fault
			// flag from being set again.
			if (!gameEnded) {
				EndGameDelay (2f);
				gameEnded = true;
				humanPlayer.onFault = humanPlayer.throwingBehaviour.spinFail;
			}
			break;
		}
	}

	/// <summary>
	/// Does not call the base EventEnd. Ended is set only from round matchRounds - 1 on: with 3
	/// rounds, that is round index 2.
	/// </summary>
	public override void EventEnd(){
		if (currentRound >= matchRounds - 1) {
			setCurrentStatus (EventStatus.Ended);
		} 
	}
		
	public void HideUI(){
		uiManager.DeactivateAllHUDGroups ();
	}

	public override void EndRound (){
		
	}

	public override void HideAllHUD() {
		uiManager.runningControls.Hide();
		uiManager.actionControls.Hide();
		uiManager.staminaBar.Hide();
		uiManager.hammerSpin.Hide();
	}

	/// <summary>
	/// Restores the HUD after a pause to match the current stage; Air and Land show only the status
	/// box and gauges.
	/// </summary>
	public override void ShowMidGUI() {
		GameFlowManager.instance.statusBox.SetActive(true);
		uiManager.staminaBar.Show();
		uiManager.hammerSpin.Show();
		
		switch (humanPlayer.currentThrowStage) {
		case ZombieState.ThrowStage.Spin:
			uiManager.runningControls.Show();
			uiManager.actionControls.Show();
			uiManager.actionControls.Deactivate();
			break;
		case ZombieState.ThrowStage.Throw:
			uiManager.runningControls.Show();
			uiManager.actionControls.Show();
			uiManager.actionControls.Activate();
			break;
		case ZombieState.ThrowStage.Air:
		case ZombieState.ThrowStage.Land:
			break;
		case ZombieState.ThrowStage.Run:
			uiManager.runningControls.Show();
			uiManager.actionControls.Show();
			uiManager.staminaBar.Show();
			break;
		default:
			break;
		}
	}
}
