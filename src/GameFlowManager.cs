/*
 * Keeps one static flow status for the match and shows or hides the pause screen, status box,
 * overlay layer and fixture panels to match it. SwitchStatus drives the fixtureSingle panel with
 * the human player, while SwitchStatusRaceMode drives the fixture panel with all players or with
 * race stopwatch entries. Pause, Unpause and ShutdownFixture choose between the two by
 * GameMaster.RunningEvent. Pause stores the interrupted status in unpauseFlowStatus, and Unpause
 * either restores it or hands off to GameMaster's unpause coroutine. The static switch methods
 * reach scene objects through instance, so Awake must have run first.
 */
using UnityEngine;

public class GameFlowManager : MonoBehaviour {

    public GameObject statusBox, pauseScreen, pause;
    public UIFixture fixture;
    public SingleFixture fixtureSingle;
    /// <summary>
    /// Static, so it is shared across instances; it reads ModeSelection, the enum's default value,
    /// until a switch runs.
    /// </summary>
    static FlowStatus currentFlowStatus;
    /// <summary>
    /// Status saved by Pause and restored by Unpause; it only has meaning while currentFlowStatus
    /// is Paused.
    /// </summary>
    static FlowStatus unpauseFlowStatus;
    /// <summary>
    /// When true, unpausing from Playing goes through GameMaster's UnpauseRoutine instead of
    /// switching back to Playing at once.
    /// </summary>
    public static bool allowPauseCountdown = false;

    /// <summary>
    /// Set by the last GameFlowManager to run Awake; the static switch and fixture methods
    /// dereference it.
    /// </summary>
    public static GameFlowManager instance = null;

    void Awake() {
        instance = this;
        // Caps the frame rate at 60 for the whole application.
        Application.targetFrameRate = 60;
        // Only DataBoards active at this point are found, since GetComponentsInChildren skips
        // inactive objects by default; this runs before any switch toggles statusBox.
        foreach (DataBoard t in instance.statusBox.GetComponentsInChildren<DataBoard>()) {
            t.SavePosition();
        }
    }

    /// <summary>
    /// Not every value has a case: SwitchStatus has none for InMenu, Stop or Ready, and
    /// SwitchStatusRaceMode has none for InMenu or Stop, so those values only record the status.
    /// </summary>
    public enum FlowStatus {
        ModeSelection,
        InMenu,
        Stop,
        PreGame,
        PreMiddleGame,
        Ready,
        Playing,
        MidGame,
        PostGame,
        Paused,
        Fault
    }

    public static FlowStatus CurrentFlowStatus {
        get { return currentFlowStatus; }
    }

	public static void Pause() {
		// A second call while already paused only logs a warning, so unpauseFlowStatus keeps the
		// status from before the first pause.
		if (currentFlowStatus != FlowStatus.Paused) {
            // This has to be saved before the switch, because the switch overwrites
            // currentFlowStatus with Paused.
            unpauseFlowStatus = currentFlowStatus;
            if (GameMaster.RunningEvent) {
                SwitchStatusRaceMode(FlowStatus.Paused);
            } else {
                SwitchStatus(FlowStatus.Paused);
            }
        }
        else
            Log.W("Trying to pause, but the game is already paused.");
	}


	public static void Unpause() {
		if (currentFlowStatus == FlowStatus.Paused) {
            // The pause screen and overlay are hidden here on both branches, before the status is
            // restored.
            instance.pauseScreen.SetActive(false);
            ShowTransparency.Instance.showLayer(false);
            // Example: paused from Playing with allowPauseCountdown true takes the coroutine path,
            // and currentFlowStatus is left as Paused here; paused from PreGame takes the else
            // branch and re-enters PreGame.
            if(unpauseFlowStatus == FlowStatus.Playing && allowPauseCountdown)
            {
                // Only the single-player panel needs hiding, because the race-mode Paused case has
                // already hidden the fixture panel.
                if (!GameMaster.RunningEvent)
                {
                    instance.fixtureSingle.UnPause();
                    instance.fixtureSingle.gameObject.SetActive(false);
                }
                instance.StartCoroutine(GameMaster.instance.UnpauseRoutine());
            }
            else
            {
                // ShowMidGUI runs before the status switch in both modes.
                GameMaster.instance.currentEventMaster.ShowMidGUI();
                if (GameMaster.RunningEvent) {
                    SwitchStatusRaceMode (unpauseFlowStatus);
                } else {
                    SwitchStatus (unpauseFlowStatus);
                }
            }
		}
		else
			Log.W("Trying to unpause, but the game was not previously paused.");
	}

	public static void SwitchStatus(FlowStatus newStatus) {
		// The status is recorded before the switch, so a value with no case still changes
		// CurrentFlowStatus without changing any UI.
		currentFlowStatus = newStatus;


		switch (currentFlowStatus) {
		case FlowStatus.ModeSelection:

            instance.pauseScreen.SetActive(false);
            ShowTransparency.Instance.showLayer(false);
            instance.statusBox.SetActive(false);
			break;

        case FlowStatus.Fault:
            instance.pauseScreen.SetActive(false);
            ShowTransparency.Instance.showLayer(false);
            instance.statusBox.SetActive(false);
            instance.fixtureSingle.gameObject.SetActive(true);
            instance.fixtureSingle.SetFault();
            break;

		case FlowStatus.PreGame:

            instance.pauseScreen.SetActive(false);
            ShowTransparency.Instance.showLayer(true);
            instance.fixtureSingle.gameObject.SetActive(true);
            instance.fixtureSingle.setPreGame(GameMaster.instance.GetHumanPlayer());
            instance.statusBox.SetActive(false);
			break;

        // Same as PreGame, except that the overlay layer is off and ShutUpTrainer is called on the
        // panel's dialog.
        case FlowStatus.PreMiddleGame:

            instance.pauseScreen.SetActive(false);
            ShowTransparency.Instance.showLayer(false);
            instance.fixtureSingle.gameObject.SetActive(true);
            instance.fixtureSingle.setPreGame(GameMaster.instance.GetHumanPlayer());
            instance.statusBox.SetActive(false);
            instance.fixtureSingle.dialog.ShutUpTrainer();
            break;

		// Hides the fixture panel and shows the pause object and status box; this is the only case
		// in this switch that turns statusBox on.
		case FlowStatus.Playing:

            instance.pauseScreen.SetActive(false);
            ShowTransparency.Instance.showLayer(false);
            instance.fixtureSingle.gameObject.SetActive(false);
            instance.pause.SetActive(true);
            instance.statusBox.SetActive(true);
	        break;

        // Unlike the other cases, this one leaves the pause screen and overlay as they were.
        case FlowStatus.MidGame:
            instance.fixtureSingle.gameObject.SetActive(true);
            instance.fixtureSingle.setMidGame(GameMaster.instance.GetHumanPlayer());
            instance.statusBox.SetActive(false);
		    break;

		case FlowStatus.PostGame:

            instance.pauseScreen.SetActive(false);
            ShowTransparency.Instance.showLayer(true);
            instance.fixtureSingle.gameObject.SetActive(true);
            instance.fixtureSingle.setEndgame(GameMaster.instance.GetHumanPlayer());
            instance.statusBox.SetActive(false);
		    break;

        // The single-player panel stays visible while paused and shows the human player's fixture,
        // whereas race mode hides its panel.
        case FlowStatus.Paused:

            instance.pauseScreen.SetActive(true);
            ShowTransparency.Instance.showLayer(true);
            instance.statusBox.SetActive(false);
            instance.fixtureSingle.gameObject.SetActive(true);
            instance.fixtureSingle.Pause();
            instance.fixtureSingle.showFixture(GameMaster.instance.GetHumanPlayer());
		    break;




		}
	}

    /// <summary>
    /// Acts on the single-player panel only, regardless of RunningEvent.
    /// </summary>
    public static void ResetFixture()
    {
        instance.fixtureSingle.ResetFixture();
    }

    /// <summary>
    /// Hides the pause object and overlay without changing the flow status.
    /// </summary>
    public static void QuitPauseUI()
    {
        instance.pause.SetActive(false);
        ShowTransparency.Instance.showLayer(false);
    }

    /// <summary>
    /// Hides whichever panel the current mode uses, as chosen by RunningEvent.
    /// </summary>
    public static void ShutdownFixture()
    {
        if (GameMaster.RunningEvent)
        {
            instance.fixture.gameObject.SetActive(false);
        }
        else
        {
            instance.fixtureSingle.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Race-mode counterpart of SwitchStatus; it also records the status before the switch, so
    /// cases without a branch change only CurrentFlowStatus.
    /// </summary>
    public static void SwitchStatusRaceMode(FlowStatus newStatus)
    {
        currentFlowStatus = newStatus;

        switch (currentFlowStatus)
        {

            case FlowStatus.ModeSelection:
                instance.pauseScreen.SetActive(false);
                ShowTransparency.Instance.showLayer(false);
                instance.fixture.gameObject.SetActive(false);
                instance.statusBox.SetActive(false);
                break;

            case FlowStatus.PreGame:

                instance.pauseScreen.SetActive(false);
                ShowTransparency.Instance.showLayer(true);
                instance.statusBox.SetActive(false);
                instance.fixture.gameObject.SetActive(true);
                instance.fixture.setPreGame(GameMaster.instance.GetPlayers());
                instance.fixture.zombieHelp.SetActive(true);
                break;

            // Differs from PreGame only in leaving the overlay layer off.
            case FlowStatus.PreMiddleGame:

                instance.pauseScreen.SetActive(false);
                ShowTransparency.Instance.showLayer(false);
                instance.statusBox.SetActive(false);
                instance.fixture.gameObject.SetActive(true);
                instance.fixture.setPreGame(GameMaster.instance.GetPlayers());
                instance.fixture.zombieHelp.SetActive(true);
                break;
            // zombieHelp is switched on in PreGame, PreMiddleGame and Fault, and no case in this
            // switch turns it off again.
            case FlowStatus.Fault:

                instance.pauseScreen.SetActive(false);
                ShowTransparency.Instance.showLayer(false);
                instance.statusBox.SetActive(false);
                instance.fixture.gameObject.SetActive(true);
                instance.fixture.zombieHelp.SetActive(true);
                instance.fixture.SetFaultGame();
                break;

            // Only race mode has a Ready case; it leaves statusBox untouched.
            case FlowStatus.Ready:

                instance.pauseScreen.SetActive(false);
                ShowTransparency.Instance.showLayer(false);
                instance.fixture.gameObject.SetActive(true);
                instance.fixture.setReady(GameMaster.instance.GetPlayers());
                break;

            case FlowStatus.Playing:
                instance.pauseScreen.SetActive(false);
                ShowTransparency.Instance.showLayer(false);
                instance.fixture.gameObject.SetActive(false);
                instance.pause.SetActive(true);
                instance.statusBox.SetActive(true);
                break;

            // Fills the panel from the race master's stopwatch entries rather than from the player
            // list.
            case FlowStatus.MidGame:
                instance.fixture.gameObject.SetActive(true);
                ShowTransparency.Instance.showLayer(false);
                instance.fixture.setMidGame(GameMaster.GetRaceMaster.stopwatch.ToArray());
                instance.statusBox.SetActive(false);
                break;

            case FlowStatus.PostGame:

                instance.pauseScreen.SetActive(false);
                ShowTransparency.Instance.showLayer(true);
                instance.fixture.gameObject.SetActive(true);
                instance.fixture.setEndgame(GameMaster.GetRaceMaster.stopwatch.ToArray());
                instance.statusBox.SetActive(false);
                break;

            case FlowStatus.Paused:

                instance.pauseScreen.SetActive(true);
                ShowTransparency.Instance.showLayer(true);
                instance.fixture.gameObject.SetActive(false);
                instance.statusBox.SetActive(false);
                break;
        }
    }

}
