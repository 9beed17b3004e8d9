/*
 * Runs one pole-vault attempt per round, with the bar raised by heightIncrement each round above
 * startingHeight. EventLoop follows the player's vault stage. In Run and Start it watches speed
 * and lane position for faults. In Air it records whether playerOffSet rose above the bar in time.
 * In Land it decides success or failure once and schedules the game end. Fail is the shared
 * failure path: it zeroes the round result, forces Land and counts the fault. EventEnd sets the
 * Fault status once faultCount reaches maxFailures.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoleVaultMaster : EventMaster
{
	public float laneLength = 38f;
	public float poleAnchorDistance;
	public float heightAdjusterRatio;
	public float startingHeight;
	public float heightIncrement;
	public float slowMotionTimeScale;
	/// <summary>
	/// Half-width of the red editor outline drawn around the bar; only OnDrawGizmos reads it.
	/// </summary>
	public float barThreshold = 1f;
	public float floorHeight;
	public Transform vaultBar;
	public Transform heightAdjusters;
	public SkipRound skiper;
	public fixtureHeights fixtureheights;
	public ScrollRect scroller;


	public Transform playerOffSet;

	public bool playerCrossedBar;
	/// <summary>
	/// Set in Air once the player clears the bar height in time; Land fails the attempt if it is
	/// still false.
	/// </summary>
	private bool jumpedEnought;
	private DataBoard heightBoard;
	private DataBoard speedBoard;

	/// <summary>
	/// Last height the adjusters were scaled for, so that UpdateBar rescales them only when the bar
	/// has actually risen.
	/// </summary>
	private float oldHeight;
	private Vector3 originalheight;

	/// <summary>
	/// Each call to Fail in EventLoop is behind a check of this flag, so one attempt reports its
	/// fault once.
	/// </summary>
	public bool failFlag;
	private bool gameended;

	protected override void Initialize()
	{
		// Captures the adjusters' starting scale so that a full reset can restore it.
		originalheight = heightAdjusters.transform.localScale;
		heightBoard = uiManager.dataBoardLeft;
		speedBoard = uiManager.dataBoardRight;
		oldHeight = currentHeight;
	}

	public override void Reset(bool fullReset)
	{
		// Scrolls the scroll view back to the top for the new attempt.
		scroller.verticalNormalizedPosition = 1f;

		playerCrossedBar = false;
		jumpedEnought = false;
		failFlag = false;
		gameended = false;
		skiper.Reset();

		// Only a full reset restores the fixture, the heights list and the adjuster scale; a
		// per-round reset keeps them.
		if (fullReset)
		{

			GameFlowManager.ResetFixture();
			fixtureheights.Reset();
			heightAdjusters.localScale = originalheight;
		}
		humanPlayer.vaultingBehaviour.SetCurve(currentRound);

		UpdateStatusText();//moved here to ensure the right round number on the first attempt 

		base.Reset(fullReset);//This moved down to ensure that curentround was at correct level 
		//when resetting human player curve 

		UpdateBar();
	}

	public void UpdateBar()
	{
		// Adjuster depth grows with the round: scale z is originalheight.z plus
		// heightAdjusterRatio times currentRound, while x and y stay at 2 and 1.
		if (currentHeight > oldHeight)
		{
			heightAdjusters.transform.localScale = new Vector3(2, 1,
				originalheight.z + heightAdjusterRatio * currentRound);

			oldHeight = currentHeight;
		}
		// The bar is moved to currentHeight on every call, even when the adjusters are not
		// rescaled.
		vaultBar.transform.localPosition = new Vector3(0, currentHeight);
	}

	public override void ShowStartingUI()
	{
		heightBoard.Align(DataBoard.DataBoardAlignment.Normal);
		// Shows this round's target height from the Heights table with two decimals, so 4.5
		// appears as 4.50m.
		heightBoard.SetText(Heights.heights[currentRound].ToString("N2") + "m");
		heightBoard.SetTitle(LocaleLoader.GetString("ui.height"));
		heightBoard.Activate();

		speedBoard.Align(DataBoard.DataBoardAlignment.Normal);
		speedBoard.SetSpeed(0.0f);
		speedBoard.SetTitle(LocaleLoader.GetString("ui.speed"));
		speedBoard.Activate();

		uiManager.runningControls.Show();
		uiManager.runningControls.DeactivateRunning();
		uiManager.actionControls.Show();
		uiManager.actionControls.Deactivate();
		uiManager.powerBar.Show();
		uiManager.powerBar.gaugeValue = 0.0f;
	}

	public override void EventStart()
	{
		uiManager.powerBar.gaugeValue = 0.0f;
		uiManager.runningControls.ActivateRuninng();
		uiManager.actionControls.Activate();


		GameMaster.CameraFollow.SetCameraPreset("Far");

		GameMaster.SetAllowPause(true);

		UpdateBar();
	}


	public override void EventLoop()
	{
		switch (humanPlayer.currentVaultStage)
		{
			case ZombieState.VaultStage.Run:
                    uiManager.actionControls.Deactivate();
                    speedBoard.SetSpeed(humanPlayer.runningBehaviour.currentRunSpeed);
					if (noOneIsPLaying && !failFlag)
					{
						Fail();
					}
				break;

			case ZombieState.VaultStage.Start:
				uiManager.actionControls.Activate();
				speedBoard.SetSpeed(humanPlayer.runningBehaviour.currentRunSpeed);
				uiManager.powerBar.gaugeValue = humanPlayer.vaultingBehaviour.PowerRatio;

                // Once the vault has started and neither the middle input nor the S key is held,
                // the action controls are switched off and the running controls are hidden.
                if (!GameMaster.GetMiddleInput && !Input.GetKey(KeyCode.S))
				{
					if (humanPlayer.vaultingBehaviour.startedvault)
					{
						uiManager.actionControls.Deactivate();
						uiManager.runningControls.Hide();
					}
				}

				// Falling below 0.4 speed in the Start stage fails the attempt; running past
				// laneLength without vaulting does the same below.
				if (humanPlayer.runningBehaviour.currentRunSpeed < 0.4f && !failFlag)
				{
					failFlag = true;
					humanPlayer.runningBehaviour.currentMode = ZombieRun.RunMode.Normal;
					humanPlayer.runningBehaviour.currentRunSpeed = Mathf.Min(1.0f, humanPlayer.runningBehaviour.currentRunSpeed);
					humanPlayer.zombieAnimator.FailVault();
					Fail();
					uiManager.runningControls.Hide();
					uiManager.actionControls.Hide();
				}

				if (humanPlayer.position.x > 39f)
				{
					uiManager.runningControls.Hide();
				}

				if (humanPlayer.position.x > laneLength && !failFlag)
				{
					failFlag = true;
					humanPlayer.runningBehaviour.currentMode = ZombieRun.RunMode.Normal;
					humanPlayer.runningBehaviour.currentRunSpeed = Mathf.Min(1.0f, humanPlayer.runningBehaviour.currentRunSpeed);
					humanPlayer.zombieAnimator.FailVault();
					Fail();
					uiManager.runningControls.Hide();
					uiManager.actionControls.Hide();
				}

				break;

			case ZombieState.VaultStage.Vault:

				uiManager.powerBar.gaugeValue = humanPlayer.vaultingBehaviour.PowerRatio;

				break;

			case ZombieState.VaultStage.Air:
				uiManager.actionControls.Hide();
				// The bar counts as cleared only if playerOffSet is above it while its x minus 2
				// is still short of laneLength; once set, the flag stays for the attempt.
				if (playerOffSet.position.y > currentHeight)
				{
					if (playerOffSet.position.x - 2 < laneLength)
					{
						jumpedEnought = true;
					}
				}

				break;

			case ZombieState.VaultStage.Land:
				if (!gameended)
				{
					// The attempt fails on any of four conditions: landing short of laneLength
					// minus 1, never clearing the bar, playerCrossedBar being set, or a fault on
					// the player.
					if (playerOffSet.position.x < laneLength - 1f || !jumpedEnought || playerCrossedBar || humanPlayer.onFault)
					{
						if (!failFlag)
						{
							Fail();

							bool checkLane = playerOffSet.position.x > laneLength - 1f;
							UnityEngine.Debug.LogError("se fracasa; salto suficiente: " + jumpedEnought + "player Crossed Bar: " + playerCrossedBar + " largo suficiente: " + checkLane);
							skiper.canSkip = false;
						}

					}

					//If no fouls were made, heights activate this if
					if (!humanPlayer.onFault && !playerCrossedBar)
					{
						// Stores this round's height both as the round result and as the best
						// vault, and lets skiper skip the next round.
						humanPlayer.roundTimes[currentRound] = Heights.heights[currentRound];
						humanPlayer.vaultingBehaviour.highestVault = Heights.heights[currentRound];
						skiper.canSkip = true;
					}

			        humanPlayer.runningBehaviour.currentMode = ZombieRun.RunMode.Stop;

			        gameMaster.stopChecking();
					// gameended makes this whole block run once, so the end is scheduled and the
					// HUD hidden only once per attempt.
					EndGameDelay(2.0f);
					gameended = true;
					uiManager.powerBar.Hide();
					uiManager.runningControls.Hide();
					uiManager.actionControls.Hide();
				}
				break;

			case ZombieState.VaultStage.Fail:
				if (!failFlag)
				{
					failFlag = true;
					GameFlowManager.QuitPauseUI();
					// The Fail stage closes the pause UI and calls Fail one second later; failFlag
					// is set first so later frames do not schedule it again.
					Invoke("Fail", 1.0f);
				}
				break;
		}
	}

	public override void EventEnd()
	{
		if (faultCount >= maxFailures)
		{
			setCurrentStatus(EventStatus.Fault);
		}
	}

	public override void HideAllHUD()
	{
		uiManager.runningControls.Hide();
		uiManager.actionControls.Hide();
	}

	public override void ShowMidGUI()
	{
        uiManager.runningControls.Show();
        uiManager.actionControls.Show();
	}


	public override void EndRound()
	{
	}

	public void Fail()
	{
		failFlag = true;
		// Zeroes the round's result, so a failed attempt scores nothing.
		humanPlayer.roundTimes[currentRound] = 0;
		humanPlayer.currentVaultStage = ZombieState.VaultStage.Land;
		gameMaster.CallFault();
		humanPlayer.Fault();
		gameMaster.stopChecking();

		failedLastRound = true;
		faultCount++;
		humanPlayer.vaultingBehaviour.faultCount++;
		if (faultSounds != null && faultSounds.Length > 0)
		{
			// Fault sounds cycle by fault number: with two sounds, faults one, two and three play
			// indices 0, 1 and 0.
			SoundManager.Instance.playSFX(faultSounds[(faultCount - 1) % faultSounds.Length]);
		}
	}

	private float currentHeight
	{
		// Bar height for the round; with startingHeight 4 and heightIncrement 0.2, round 3 gives
		// 4.6.
		get { return startingHeight + heightIncrement * currentRound; }
	}



	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;

		// Editor-only outline spanning laneLength minus to plus barThreshold in x, and floorHeight
		// up to startingHeight plus barThreshold above floorHeight in y.
		float startX = laneLength - barThreshold;
		float startY = startingHeight + barThreshold + floorHeight;

		float endX = laneLength + barThreshold;
		float endY = floorHeight;


		Bounds bounds = new Bounds();
		bounds.min = new Vector3(startX, startY);
		bounds.max = new Vector3(endX, endY);

		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}
}
