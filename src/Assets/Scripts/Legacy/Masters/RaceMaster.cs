/*
 * Runs timed races for the sprint100, sprint400 and hurdling110 game modes. It records the
 * finishing order and passes results to RaceRounds to set up the next round. EventStart stores the
 * start time and clears the stopwatch list. Each runner then calls ReportEndedRace, which adds it
 * once and returns its time. EventLoop keeps the event running until the list holds playerCount
 * entries. EventEnd hands the order to RaceRounds and sets Ended on the last round or when
 * playerStage is -2. The HUD methods add the stamina bar for sprint400 and the action controls for
 * hurdling110.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class RaceMaster : EventMaster
{

	public bool fingerTapping;
	public float startingOffsetX;

	public Transform StartingLinePos;
	public Transform FinishLinePos;

	public float startingLineX;
	/// <summary>
	/// Subtracted from both the live clock and reported times; EventStart zeroes it on a clean
	/// start.
	/// </summary>
	public float pauseTime;
	public float endingLineX;
	private float raceStartTime;


	public bool playerEliminated;

	public RaceRounds raceRounds;

	public Hurdle[] vallasSenda0;
	public Hurdle[] vallasSenda1;
	public Hurdle[] vallasSenda2;
	public Hurdle[] vallasSenda3;

	public bool raceEnded;
	public bool isRacePrepared;

	/// <summary>
	/// Finishing order: runners are appended as they report, so index 0 is the winner that WonRace
	/// checks.
	/// </summary>
	public List<ZombieState> stopwatch = new List<ZombieState>();

	public ZombieState[] playingZombies;

	private DataBoard timeBoard;
	private DataBoard speedBoard;

	protected override void Initialize()
	{
		timeBoard = uiManager.dataBoardLeft;
		speedBoard = uiManager.dataBoardRight;
		startingLineX = StartingLinePos.position.x;

		base.Initialize();
	}

	/// <summary>
	/// Sorts every Hurdle in the scene into four arrays by a senda value of 0 to 3. Each array is
	/// sized to a quarter of the total, so the hurdles must split evenly across the four lanes.
	/// Hurdles with any other senda are left out.
	/// </summary>
	public void SetHurdlesBySenda()
	{
		Hurdle[] hurdles = FindObjectsOfType<Hurdle>();

		vallasSenda0 = new Hurdle[hurdles.Length/4];
		int k = 0;
		vallasSenda1 = new Hurdle[hurdles.Length/4];
		int j = 0;
		vallasSenda2 = new Hurdle[hurdles.Length/4];
		int l = 0;
		vallasSenda3 = new Hurdle[hurdles.Length/4];
		int m = 0;

		for (int i = 0; i < hurdles.Length; i++)
		{
			if (hurdles[i].senda == 0)
			{
				vallasSenda0[k++] = hurdles[i];
			}
			else if (hurdles[i].senda == 1)
			{
				vallasSenda1[j++] = hurdles[i];
			}
			else if (hurdles[i].senda == 2)
			{
				vallasSenda2[l++] = hurdles[i];
			}
			else if (hurdles[i].senda == 3)
			{
				vallasSenda3[m++] = hurdles[i];
			}

		}
	}
	/// <summary>
	/// Returns the time on a runner's first report and -1 on any repeat. The time is the elapsed
	/// time since raceStartTime, minus pauseTime and 0.020: finishing 12.5 s after the start with
	/// no pause gives 12.48. An AI runner with a positive simulatedTime reports that value instead.
	/// </summary>
	public float ReportEndedRace(ZombieState me)
	{
		if (!stopwatch.Contains(me))
		{
			float t = Time.time - raceStartTime - pauseTime - 0.020f;
			// When the human finishes, checking stops, the round is marked ended for the player,
			// and only the controls of the current mode are hidden.
			if (!me.AIControlled)
			{
				gameMaster.stopChecking();
				gameMaster.playerEndedRound = true;

				uiManager.runningControls.Hide();
				if(gameMaster.currentGameMode == GameMaster.GameMode.sprint400)
				{
					uiManager.staminaBar.Hide();
				}
				if(gameMaster.currentGameMode== GameMaster.GameMode.hurdling110)
				{
					uiManager.actionControls.Hide();
				}
				if(gameMaster.currentGameMode == GameMaster.GameMode.sprint100 && fingerTapping)
				{
					FingerTapping.instance.Hide();
				}
			}
			else
			{
				if (me.zombieAI.simulatedTime > 0)
				{
					t = me.zombieAI.simulatedTime;
				}
			}
			// Runners are added in the order they report, not sorted by time.
			stopwatch.Add(me);
			return t;
		}
		return -1f;
	}

	public void ResetHurdles()
	{
		for (int i = 0; i < vallasSenda0.Length; i++)
		{
			vallasSenda0[i].Reset();
		}

		for (int j = 0; j < vallasSenda1.Length; j++)
		{
			vallasSenda1[j].Reset();
		}
		for (int k = 0; k < vallasSenda2.Length; k++)
		{
			vallasSenda2[k].Reset();
		}
		for (int l = 0; l < vallasSenda3.Length; l++)
		{
			vallasSenda3[l].Reset();
		}
	}

	/// <summary>
	/// stopwatch must hold at least one entry; the first runner to report counts as the winner.
	/// </summary>
	public bool WonRace(ZombieState racer)
	{
		return (stopwatch[0] == racer);
	}

	public override void Reset(bool fullReset)
	{
		base.Reset(fullReset);

		isRacePrepared = false;
		// A full reset rebuilds RaceRounds around the human's name; otherwise it loads the next
		// round's line-up.
		if (fullReset)
		{
			raceRounds = GetComponent<RaceRounds>();
			raceRounds.Init(gameMaster.GetHumanPlayer().currentName);
		}
		else
		{
			raceRounds.LoadNewRound();
		}

		for (int i = 0; i < gameMaster.GetPlayers().Length; i++)
		{
			gameMaster.GetPlayers()[i].ReloadZombieSkeleton();
		}



		if (GameMaster.CurrentGameMode == GameMaster.GameMode.hurdling110)
		{
			ResetHurdles();
		}

		if (gameMaster.currentGameMode == GameMaster.GameMode.sprint400)
		{
			uiManager.staminaBar.gaugeValue = 1;
		}
	}

	public int getCurrentRound()
	{
		if (raceRounds != null)
		{
			// Round index that RaceRounds gives for the player's current flow, or 0 before
			// raceRounds is set.
			return raceRounds.GetCurrentFlow(raceRounds.playerCurrentFlow);
		}
		else
		{
			return 0;
		}
	}

	public void printIA()
	{
		uiManager.LoadDebug();
	}

	public void InitZombieIATimes()
	{
		ZombieState[] zombies = gameMaster.GetPlayers();
		// AI times are seeded from the mode's floor, clamped to at least 0, and from the saved
		// average, last-five average and last speed; only AI-controlled zombies are set up.
		float disciplineFloor = Mathf.Max(0, IAmanager.Instance.disciplinesFloor[(int) GameMaster.CurrentGameMode]);
		DisciplineTimes dt = SaveData.Instance.GetDisciplineTimes(GameMaster.instance.currentGameMode);


		float averageTime = dt.getAverageSpeed();
		float averageLastFive = dt.getAverageSpeedLastFive();

		float lastSpeed = dt.getLastSpeed();


		for (int i = 0; i < zombies.Length; i++)
		{
			if (zombies[i].AIControlled)
			{
				zombies[i].InitZombieIATimes(averageTime, averageLastFive, lastSpeed, disciplineFloor);
			}
		}
	}

	public override void EventStart()
	{
		GameFlowManager.allowPauseCountdown = true;
		InitZombieIATimes();
		printIA();

		noOneIsPLaying = false;
		Log.D("Ronda: " + getCurrentRound());

		raceEnded = false;

		if(gameMaster.currentGameMode == GameMaster.GameMode.hurdling110)
		{
			uiManager.actionControls.Activate();
		}
		// A runner who arrives already faulted fails the round at once and the race clock is never
		// started; the event faults when faultCount reaches maxFailures.
		if (humanPlayer.onFault)
		{
			FailRound();
			if (faultCount >= maxFailures)
			{
				setCurrentStatus(EventStatus.Fault);
			}
		}
		else
		{
			GameMaster.CameraFollow.SetCameraPreset("Race");
			faultCount = 0;

			raceStartTime = Time.time;
			pauseTime = 0f;
			stopwatch.Clear();

			fingerTapping = false;
			// Finger tapping is offered only in the first round of sprint100, and only when the
			// best of the three saved speeds is at or below the mode's floor: with a floor of 5,
			// values 3, 4 and 4.5 give 4.5 and turn it on.
			if (currentRound < 1 && gameMaster.currentGameMode == GameMaster.GameMode.sprint100)
			{
				DisciplineTimes dt = SaveData.Instance.GetDisciplineTimes(GameMaster.instance.currentGameMode);

				float max = Mathf.Max(dt.getAverageSpeed(), dt.getAverageSpeedLastFive(), dt.getLastSpeed());
				float floor = IAmanager.Instance.disciplinesFloor[(int) GameMaster.CurrentGameMode];

				if (max <= floor)
				{
					FingerTapping.instance.StartTapping();
					fingerTapping = true;
					SaveData.Instance.HasFingerTapped = true;
				}
			}
			else
			{
				fingerTapping = false;
			}
		}
		GameMaster.SetAllowPause(true);
	}

	public override void EventLoop()
	{
		if (noOneIsPLaying)
		{
			noOneIsPLaying = false;
			// With nobody playing, the round is failed and the event stops on this frame.
			FailRound(3);
			eventOngoing = false;
		}



		if (humanPlayer.onFault)
		{
			eventOngoing = false;
		}
		else
		{
			if (!gameMaster.playerEndedRound)
			{
				// The clock and speed boards update only until the human finishes, then keep their
				// last values.
				timeBoard.SetTime(Time.time - raceStartTime - pauseTime);
				speedBoard.SetSpeed(humanPlayer.runningBehaviour.currentRunSpeed);
			}

			if (gameMaster.currentGameMode == GameMaster.GameMode.sprint400)
			{
				uiManager.staminaBar.gaugeValue = gameMaster.GetHumanPlayer().runningBehaviour.StaminaRatio;
			}

			// The event continues until every player has reported a finish.
			eventOngoing = stopwatch.Count < gameMaster.playerCount;
		}
	}

	public override void EventEnd()
	{
		GameFlowManager.allowPauseCountdown = false;
		if (!humanPlayer.onFault)
		{
			// BreakTie may reorder stopwatch before the order and the human's time for this round
			// go to RaceRounds.
			bool switchBool = BreakTie();

			if(switchBool)
			{
				Log.W("los zombies empataron y fueron swicheados");
			}

			raceRounds.AssignPlayersForNextRound(currentRound, stopwatch.ToArray(),
												 gameMaster.GetHumanPlayer().roundTimes[currentRound]);
            // End-race animations play only when every runner has finished.
            if (stopwatch.Count == gameMaster.playerCount)
			{
				for (int i = 0; i < stopwatch.Count; i++)
				{
					stopwatch[i].zombieAnimator.EndRace();
				}
            }

			// A playerStage of -2 from RaceRounds also ends the event, and it is set back to 0
			// here.
			if (currentRound >= matchRounds - 1 || raceRounds.playerStage == -2)
			{
				raceRounds.playerStage = 0;
				setCurrentStatus(EventStatus.Ended);
			}
		}

		raceEnded = true;
		GameMaster.SetAllowPause(false);
	}

	public override void AdvanceRound()
	{
		if (!GameMaster.RunningEvent)
		{
			Log.E("Llamando Advance Round en RaceMaster durante un evento que no corresponde.");
		}
		base.AdvanceRound();
        // After the base advance, the player count is set to 4 again.
        gameMaster.SetPlayers(4);
	}

	public override void HideAllHUD()
	{
		uiManager.DeactivateAllHUDGroups();
	}

	public override void ShowMidGUI()
	{
		uiManager.runningControls.Show();

		GameFlowManager.instance.statusBox.SetActive(true);

		if (isRacePrepared)
		{
			ActivateRunningButtons();
		}
		if (gameMaster.currentGameMode == GameMaster.GameMode.hurdling110 &&
			uiManager.actionControls != null)
		{
			uiManager.actionControls.Show();
		}
		if(gameMaster.currentGameMode == GameMaster.GameMode.sprint400)
		{
			uiManager.staminaBar.Show();
		}

	}
	public void ActivateRunningButtons()
	{
		uiManager.runningControls.ActivateRuninng();
	}

	public override void ShowStartingUI()
	{
		timeBoard.Align(DataBoard.DataBoardAlignment.Normal);
		timeBoard.SetTitle(LocaleLoader.GetString("ui.time"));
		timeBoard.SetTime(0.0f);
		timeBoard.Activate();

		speedBoard.Align(DataBoard.DataBoardAlignment.Normal);
		speedBoard.SetTitle(LocaleLoader.GetString("ui.speed"));
		speedBoard.SetSpeed(0.0f);
		speedBoard.Activate();

		uiManager.runningControls.Show();
		uiManager.runningControls.DeactivateRunning();
		if(gameMaster.currentGameMode == GameMaster.GameMode.hurdling110)
		{
			uiManager.actionControls.Show();
			uiManager.actionControls.Deactivate();
		}
		if(gameMaster.currentGameMode == GameMaster.GameMode.sprint400)
		{
			uiManager.staminaBar.Show();
		}
		
	}

	/// <summary>
	/// Returns true when the human has the same time as the runner one place ahead, and in that
	/// case tries to move the human one place up in stopwatch.
	/// </summary>
	public bool BreakTie()
	{
        int round = GameMaster.GetRaceMaster.currentRound;
		bool aux = false;
		for(int i = 1 ; i<stopwatch.Count ; i++)
		{
			if(stopwatch[i].roundTimes[round] == stopwatch[i-1].roundTimes[round]
			   && stopwatch[i].currentName == GameMaster.instance.GetHumanPlayer().currentName )
			{
				aux = true;
			}
		}
		if(aux)
		{
			Log.E("Empataron? Se trata de switchear a los jugadores");
			for(int i = 0; i < stopwatch.Count; i++)
			{
				if(stopwatch[i].currentName == GameMaster.instance.GetHumanPlayer().currentName)
				{
					if(stopwatch[i-1].roundTimes[round] == stopwatch[i-1].roundTimes[round])
					{
						ZombieState z = stopwatch[i];
						stopwatch[i] = stopwatch[i-1];
						stopwatch[i-1] = z;
						Log.E("Switcheo exitoso");
					}
					else
					{
						Log.E("Switcheo no realizado");
					}
				}
			}

		}
		return aux;

	}

	/// <summary>
	/// Moves runners to fixed x positions for the current mode so that the human ends up in place
	/// pos, from 1 to 4. In hurdling110 with pos 1, the human goes to 110 and each AI to 90. Any
	/// other pos moves nobody. Any other mode leaves all three positions at 0.
	/// </summary>
	public void Cheat(int pos)
	{
		bool aux = false;
		bool aux2 = false;
		int la_posta = 0;
		int el_otro = 0;
		int maximoXIACheat = 0;

		switch(gameMaster.currentGameMode)
		{
			case GameMaster.GameMode.hurdling110:
			la_posta = 110;
			el_otro = 100;
			maximoXIACheat = 90;
			break;

			case GameMaster.GameMode.sprint100:
			la_posta = 100;
			el_otro = 95;
			maximoXIACheat = 90;
			break;

			case GameMaster.GameMode.sprint400:
			la_posta = 401;
			el_otro = 390;
			maximoXIACheat = 380;
			break;
		}

		ZombieState[] z = gameMaster.GetPlayers();
		switch (pos)
		{
			case 1:
				for(int i = 0 ; i < z.Length ; i++)
				{
					if( z [i].AIControlled)
					{
						z [i].gameObject.transform.position = new Vector2(maximoXIACheat, z [i].gameObject.transform.position.y);
					}
					else
					{
						z [i].gameObject.transform.position = new Vector2(la_posta, z [i].gameObject.transform.position.y);
					}
				}
				break;
			
			case 2:
				for(int i = 0 ; i < z.Length ; i++)
				{
					if( z [i].AIControlled)
					{
						// aux marks the first AI sent to the front in cases 2 and 3, and aux2
						// marks the second in case 3.
						if(aux == false)
						{
							z[i].gameObject.transform.position = new Vector2(la_posta, z [i].gameObject.transform.position.y);
							aux = true;
						}
						else
						{
							z[i].gameObject.transform.position = new Vector2(maximoXIACheat, z [i].gameObject.transform.position.y);
						}
					}
					else
					{
						z [i].gameObject.transform.position = new Vector2(el_otro, z [i].gameObject.transform.position.y);
					}
				}
				break;

			case 3:
				for(int i = 0 ; i < z.Length ; i++)
				{
					if( z [i].AIControlled)
					{
						if(aux == false)
						{
							z [i].gameObject.transform.position = new Vector2(la_posta, z [i].gameObject.transform.position.y);
							aux = true;
						}
						else if(aux2 == false)
						{
							z [i].gameObject.transform.position = new Vector2(la_posta, z [i].gameObject.transform.position.y);
							aux2 = true;
						}
						else
						{
							z [i].gameObject.transform.position = new Vector2(maximoXIACheat, z [i].gameObject.transform.position.y);
						}
					}
					else
					{
						z [i].gameObject.transform.position = new Vector2(el_otro, z [i].gameObject.transform.position.y);
					}
				}

				break;
			case 4:
				for(int i = 0 ; i < z.Length ; i++)
				{
					if( z [i].AIControlled)
					{
						z [i].gameObject.transform.position = new Vector2(la_posta, z [i].gameObject.transform.position.y);
					}
					else
					{
						z [i].gameObject.transform.position = new Vector2(maximoXIACheat, z [i].gameObject.transform.position.y);
					}
				}
				break;
		}
	}

	public override void EndRound()
	{
	}

	/// <summary>
	/// Editor check that keeps endingLineX at or after startingLineX; a smaller value becomes
	/// startingLineX plus 10, so a start of 5 and an end of 3 gives 15.
	/// </summary>
	void OnValidate()
	{
		if (endingLineX < startingLineX)
		{
			endingLineX = startingLineX + 10f;
		}
	}
}
