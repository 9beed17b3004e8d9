/*
 * Runs one long-jump attempt as a per-frame state machine over the human player's jump stage. The
 * runner goes from Run, to Jump once inside the charge zone, to Air after leaving the ground, and
 * to Land, which ends the round. EventLoop reads position and grounded state each frame, updates
 * the speed and distance boards, and moves between stages. Each foul sets the shared failed flag
 * and schedules StartFail through Invoke, which forces Land. Reset clears the per-attempt flags
 * before the base reset, so each attempt starts with no fault, dust or end state left over.
 */
using UnityEngine;

public class LongJumpMaster : EventMaster
{
	/// <summary>
	/// X position beyond which leaving the ground counts as a foul; the jump still goes to Air, and
	/// the fail follows two seconds later.
	/// </summary>
	public float legalJumpDistance = 40f;
	/// <summary>
	/// Length of the zone before jumpLaneLength where Run switches to Jump; with a lane of 50 and a
	/// charge distance of 10, the switch happens once x passes 40.
	/// </summary>
	public float chargeDistance;
	public float slowMotionTimeScale;
	public float jumpLaneLength;
	public SingleFixture fixture;
	public ParticleSystem dust;

	private DataBoard speedBoard;
	private DataBoard distanceBoard;
	private bool failed;
	/// <summary>
	/// Lets the grounded branch of Air run once per attempt, so the fall sound and the FinishJump
	/// schedule are not repeated every frame.
	/// </summary>
	private bool endendjump;
	/// <summary>
	/// Stops the dust and the fall sounds from restarting on every frame while a failed runner
	/// stays past ZombieFall.
	/// </summary>
	private bool dustplaying;
	private bool gameEnded;

	/// <summary>
	/// Reference x for the fall: once a failed runner is at or past it, the Jump stage plays the
	/// fail animation, moves the dust and slows the runner.
	/// </summary>
	public Transform ZombieFall;

	protected override void Initialize()
	{
		speedBoard = uiManager.dataBoardRight;
		distanceBoard = uiManager.dataBoardLeft;
	}


	public override void Reset(bool fullReset)
	{
		gameEnded = false;
		failed = false;
		dustplaying = false;
		endendjump = false;
		base.Reset(fullReset);
	}

	public override void ShowStartingUI()
	{

		speedBoard.Align(DataBoard.DataBoardAlignment.Normal);
		speedBoard.SetTitle(LocaleLoader.GetString("ui.speed"));
		speedBoard = uiManager.dataBoardRight;
		speedBoard.Activate();
		speedBoard.SetSpeed(0.0f);

		distanceBoard.Align(DataBoard.DataBoardAlignment.Normal);
		distanceBoard.SetTitle(LocaleLoader.GetString("ui.distance"));
		distanceBoard = uiManager.dataBoardLeft;
		distanceBoard.Activate();
		distanceBoard.SetDistance(0.0f);


		uiManager.actionControls.Deactivate();
		uiManager.actionControls.Show();

		uiManager.runningControls.DeactivateRunning();
		uiManager.runningControls.Show();
	}

	public override void EventStart()
	{



		uiManager.runningControls.ActivateRuninng();
		humanPlayer.currentJumpStage = ZombieState.JumpStage.Run;
		humanPlayer.runningBehaviour.currentMode = ZombieRun.RunMode.Normal;

		GameMaster.CameraFollow.SetCameraPreset("Close");

		GameMaster.SetAllowPause(true);
	}

	public override void EventLoop()
	{
		// When nobody is playing, the attempt fails at once instead of through the two-second
		// Invoke used by the other fouls.
		if (noOneIsPLaying)
		{
			noOneIsPLaying = false;
			failed = true;
			gameMaster.GenericFault();
			StartFail();
		}

		switch (humanPlayer.currentJumpStage)
		{
			case ZombieState.JumpStage.Run:
				GameFlowManager.allowPauseCountdown = true;
				// A fault stops the event, but the speed board and the charge-zone check below
				// still run this frame.
				if (humanPlayer.onFault)
				{
					GameFlowManager.allowPauseCountdown = false;
					eventOngoing = false;
				}
					speedBoard.SetSpeed(humanPlayer.runningBehaviour.currentRunSpeed);
					// Entering the charge zone starts the Jump stage, and speed is clamped up to
					// at least 1 so a stalled runner still reaches the takeoff.
					if (humanPlayer.position.x > jumpLaneLength - chargeDistance)
					{
						humanPlayer.longrun = true;
						humanPlayer.currentJumpStage = ZombieState.JumpStage.Jump;
						humanPlayer.runningBehaviour.currentRunSpeed =
							Mathf.Max(1.0f, humanPlayer.runningBehaviour.currentRunSpeed);
						speedBoard.SetSpeed(humanPlayer.runningBehaviour.currentRunSpeed);
						uiManager.actionControls.Activate();
						GameMaster.CameraFollow.SetCameraPreset("Far");
					}
				break;

			case ZombieState.JumpStage.Jump:
				speedBoard.SetSpeed(humanPlayer.runningBehaviour.currentRunSpeed);
				// Leaving the ground while still over the lane is the takeoff; Air follows either
				// way, so a foul jump is still animated.
				if (humanPlayer.position.x <= jumpLaneLength && !humanPlayer.isGrounded)
				{
					uiManager.actionControls.Hide();
					uiManager.runningControls.Hide();

					if (humanPlayer.position.x > legalJumpDistance && !failed)
					{
						GameFlowManager.allowPauseCountdown = false;
						failed = true;
						gameMaster.GenericFault();
						Invoke("StartFail", 2.0f);
					}
					humanPlayer.currentJumpStage = ZombieState.JumpStage.Air;
					GameMaster.targetTimeScale = 1;
				}
				else if (humanPlayer.position.x >= jumpLaneLength && !failed)
				{
					// Reaching the end of the lane without leaving the ground is a foul.
					GameFlowManager.allowPauseCountdown = false;
					failed = true;
					gameMaster.GenericFault();
					Invoke("StartFail", 2.0f);
				}
				// Only runs after a foul; the dust follows the runner and DecelerateRaceEnd slows
				// them on every frame.
				if (ZombieFall.position.x <= humanPlayer.position.x && failed)
				{
					humanPlayer.zombieAnimator.FailLongJump();
					if (!dustplaying)
					{
						dustplaying = true;
						dust.GetComponent<Renderer>().sortingLayerName = "Foreground";
						dust.Play();
						humanPlayer.fxManager.PlayFallSound();
						humanPlayer.fxManager.PlayProtesta();
					}
					dust.transform.position = humanPlayer.position;
					humanPlayer.runningBehaviour.DecelerateRaceEnd(1f);
				}

				break;

			case ZombieState.JumpStage.Air:
				gameMaster.stopChecking();
				if (GameFlowManager.allowPauseCountdown)
				{
					GameFlowManager.allowPauseCountdown = false;
				}
				if (!humanPlayer.isGrounded)
				{
					// Live distance is the overshoot past jumpLaneLength divided by 1.8, so a
					// runner 3.6 units past the lane shows 2.0; nothing is shown while still over
					// the lane.
					if (humanPlayer.gameObject.transform.position.x - jumpLaneLength > 0)
					{
						distanceBoard.SetDistance((humanPlayer.gameObject.transform.position.x - jumpLaneLength) / 1.8f);
					}
				}
				else if (!endendjump)
				{
					endendjump = true;

					// Touching down before the lane end is a fault, scheduled the same way as the
					// others.
					if (humanPlayer.position.x < jumpLaneLength && !failed)
					{
						GameFlowManager.allowPauseCountdown = false;
						failed = true;
						gameMaster.GenericFault();
						Invoke("StartFail", 2.0f);
					}
					humanPlayer.fxManager.PlayFallSound();
					// Speed is capped at 0.5 on landing, and FinishJump moves the attempt to Land
					// two seconds later.
					humanPlayer.runningBehaviour.currentRunSpeed = Mathf.Min(0.5f,
						humanPlayer.runningBehaviour.currentRunSpeed);

					Invoke("FinishJump", 2.0f);
				}
				break;

			case ZombieState.JumpStage.Land:

				GameFlowManager.allowPauseCountdown = false;
				if (!humanPlayer.onFault)
				{
					humanPlayer.runningBehaviour.currentMode = ZombieRun.RunMode.Stop;
				}
				else
				{
					humanPlayer.zombieAnimator.terminoCarrera = true;
				}

				// Keeps EndGameDelay from being scheduled again on each frame spent in Land.
				if (!gameEnded)
				{
					EndGameDelay(2.0f);
					gameEnded = true;
				}
				break;
		}
	}

	/// <summary>
	/// Invoked two seconds after landing; setting Land lets the next EventLoop end the game.
	/// </summary>
	public void FinishJump()
	{
		humanPlayer.currentJumpStage = ZombieState.JumpStage.Land;
	}

	public override void HideAllHUD()
	{
		uiManager.DeactivateAllHUDGroups();
		speedBoard.Deactivate();
	}

	public override void ShowMidGUI()
	{
		GameFlowManager.instance.statusBox.SetActive(true);
		speedBoard.Activate();

		switch (humanPlayer.currentJumpStage)
		{
			case ZombieState.JumpStage.Run:
			case ZombieState.JumpStage.Jump:
				uiManager.runningControls.Show();
				uiManager.actionControls.Show();
				break;
		}
	}

	/// <summary>
	/// Reached directly or through Invoke after a foul; it caps speed at 4, plays the jumping fail
	/// and goes straight to Land without passing through Air.
	/// </summary>
	private void StartFail()
	{
		uiManager.runningControls.Hide();
		uiManager.actionControls.Hide();
		humanPlayer.runningBehaviour.currentRunSpeed =
			Mathf.Min(4.0f, humanPlayer.runningBehaviour.currentRunSpeed);
		humanPlayer.jumpingBehaviour.FailLongJump();
		humanPlayer.currentJumpStage = ZombieState.JumpStage.Land;
	}

	public override void EventEnd()
	{
		// Status becomes Ended only on the last round, when currentRound reaches matchRounds minus
		// one.
		if (currentRound >= matchRounds - 1)
		{
			setCurrentStatus(EventStatus.Ended);
		}
	}

	public override void EndRound()
	{
	}
}
