/*
 * Runs one athletics event scene from setup to the awards or mode-selection scene, handing the
 * per-discipline work to whichever event master Start picks for the current mode. Start selects
 * that master and places the players, then SetGameState drives the round cycle: Pregame resets
 * everything, Countdown runs a timed countdown coroutine, Playing waits for the event master's own
 * routine, and its outcome leads to a mid-game or post-game screen. Button handlers pass the round
 * to OnRoundBegin or OnRoundEnd along with the next action to run, such as BeginMatch, ReadyRound,
 * RestartEvent or CancelEvent. Touch input is recorded as static timestamps that the static query
 * methods read within a short window. Static properties read the single instance set in Awake, so
 * most of them need that instance to exist.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Fyber;
using System.Collections;

public class GameMaster : AbstractGameMaster
{
    /// <summary>
    /// Realtime timestamps of the last left, right and action presses; -1 means no pending press,
    /// and the Get...InputPressed methods reset them to -1 when consuming.
    /// </summary>
    private static float leftRunInputTime = -1;
    private static float rightRunInputTime = -1;
    private static float actionInputTime = -1;

    /// <summary>
    /// Disciplines this scene can run; Start chooses the event master and the finish-line distance
    /// from this value.
    /// </summary>
    public enum GameMode
    {
        menu,
        sprint100,
        sprint400,
        hurdling110,
        longJump,
        poleVault,
        javelinThrow,
        hammerThrow
    }
    /// <summary>
    /// Round lifecycle steps; only Pregame, Countdown, Playing and EndRound start work in
    /// SetGameState, the others just record the state.
    /// </summary>
    public enum GameState
    {
        Pregame,
        Ready,
        BeforeStarting,
        Countdown,
        Playing,
        EndRound,
        Won,
        Lost
    }

    public delegate void GameModeChanged(GameMode gameMode);

    /// <summary>
    /// Bounds in seconds for the gap between a left and a right press that ValidTap accepts as one
    /// tap: greater than spanTapFrom and at most spanTapTo.
    /// </summary>
    public const float spanTapFrom = 0.0f;
    public const float spanTapTo = 1.0f;

    // enlace a scripts
    public ControlPanel cp;
    public Text partialScoreboard;
    public Text finalScoreboard;
    public Text statusText;
    public Animator downCount;
    public Animator faultAnimator;
    public AudioSource startGun;
    public Animator counterAnimator;
    public Text counterText;
    /// <summary>
    /// Read by LateUpdate to decide if the back key toggles pause; it is false from Awake and
    /// during the unpause countdown.
    /// </summary>
    static bool allowPause = false;

    public string modeSelectionScene = "ZO-DisciplineSelection";
    public string awardScene = "ZO-Awards";

    /// <summary>
    /// Set true by CheckGameDelay and stopChecking and cleared by each CheckGame tick, so it tells
    /// whether the human played since the last tick.
    /// </summary>
    public bool playerEndedRound = false;
    public bool isHumanPlaying = false;
    public int playerCount = 0;
    public GameMode currentGameMode;
    public GameState currentGameState = GameState.Pregame;

    public float slowMotionChangeRate;

    public RaceMaster raceMaster;
    public LongJumpMaster longJumpMaster;
    public PoleVaultMaster poleVaultMaster;
    public JavelinMaster javelinMaster;
    public HammerMaster hammerMaster;
    public TrackLayout trackLayout;
    public IAmanager iaManager;
    public static Text statText;

    // This reference just point to one of the events masters instantiated on the scene, is used to call virtual methods to operate with the current event run on screen 
    public EventMaster currentEventMaster;

    //end match
    public GameObject goAwardScene;

    public bool endMatch = false;
    /// <summary>
    /// Zeroed by RestartEvent; the fault limits checked elsewhere read
    /// currentEventMaster.faultCount or raceMaster.faultCount instead.
    /// </summary>
    private int faultCount = 0;
    /// <summary>
    /// Time.time when a running event was paused; UnpauseRoutine adds the time since then to
    /// raceMaster.pauseTime.
    /// </summary>
    private float pauseTime = 0;

    private UIManager uiManager;

    /// <summary>
    /// Index 0 is the human player, as GetHumanPlayer assumes; SetPlayers and the race countdown
    /// index up to four entries.
    /// </summary>
    [SerializeField]
    private ZombieState[] players;

    private AudioSource audioPlayer;

    #region EventScheduler
    public GameModeChanged gameModeChanged;
    #endregion

    #region StaticReferences
    /// <summary>
    /// Called at the very end of Reset, after players, the event master and the camera have been
    /// reset.
    /// </summary>
    static public GameMasterCallback ResetCallback;

    // This property is true if human player is pressing the touch screen button
    static bool actionButtonDown = false;
    #endregion

    #region FirstInstance
    // the master actually in charge of running the game
    static public GameMaster instance;
    static CameraFollow cameraFollow = null;
    static RaceMaster instanceRaceMaster;
    static LongJumpMaster instanceJumpMaster;

    static public int taps;
    static public float spanTap;
    #endregion Header

    /// <summary>
    /// These handlers only stamp the press time; the static queries decide later if the press is
    /// still recent enough to count.
    /// </summary>
    public void LeftRunInputPressed()
    {
        leftRunInputTime = Time.realtimeSinceStartup;
    }

    public void RightRunInputPressed()
    {
        rightRunInputTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Press and release both refresh actionInputTime, so GetMiddleInputPressed reports either
    /// edge, while actionButtonDown keeps the held state for GetMiddleInput.
    /// </summary>
    public void ActionInputPressed()
    {
        actionInputTime = Time.realtimeSinceStartup;
        actionButtonDown = true;
    }

    public void ActionInputReleased()
    {
        actionInputTime = Time.realtimeSinceStartup;
        actionButtonDown = false;
    }

    /// <summary>
    /// Returns true if the left press happened less than 0.1 s of real time ago, for example
    /// pressed at 5.00 and checked at 5.05 gives 0.05 and true, while at 5.20 it is false. With the
    /// -1 default the gap is the whole uptime plus one, so it stays false. Passing consume clears
    /// the press so it is counted once.
    /// </summary>
    static public bool GetLeftRunInputPressed(bool consume)
    {
        float deltaTime = Time.realtimeSinceStartup - leftRunInputTime;
        bool result = (deltaTime < 0.1f);

        if (consume)
        {
            leftRunInputTime = -1f;
        }

        return result;
    }

    /// <summary>
    /// Same 0.1 s window and consume rule as the left input, applied to the right press time.
    /// </summary>
    static public bool GetRightRunInputPressed(bool consume)
    {
        float deltaTime = Time.realtimeSinceStartup - rightRunInputTime;
        bool result = (deltaTime < 0.1f);

        if (consume)
        {
            rightRunInputTime = -1f;
        }

        return result;
    }
    /// <summary>
    /// A tap needs a left and a right press with a gap above 0 and at most 1 s: left at 3.2 and
    /// right at 3.5 give 0.3, which is accepted, stored in spanTap, and both times are reset. When
    /// both are -1 after consumption the gap is 0 and the tap is rejected, so the same pair cannot
    /// count twice.
    /// </summary>
    static public bool ValidTap()
    {
        float span = Mathf.Abs(rightRunInputTime - leftRunInputTime);
        bool result = (span <= spanTapTo) && (span > spanTapFrom);
        if (result)
        {
            leftRunInputTime = rightRunInputTime = -1f;
            spanTap = span;           
        }
        return result;        
    }
    //EXPERIMENTAL
    static public int TapsAmount
    {        
        get
        {
            return taps;
        }
    }

    /// <summary>
    /// Same 0.1 s window and consume rule as the run inputs, applied to the last press or release
    /// of the action button.
    /// </summary>
    static public bool GetMiddleInputPressed(bool consume)
    {
        float deltaTime = Time.realtimeSinceStartup - actionInputTime;
        bool result = (deltaTime < 0.1f);

        if (consume)
        {
            actionInputTime = -1f;
        }

        return result;
    }

    static public void SetAllowPause(bool allowpause)
    {
        allowPause = allowpause;
    }
    
    /// <summary>
    /// The human is always the first entry of the players array.
    /// </summary>
    public ZombieState GetHumanPlayer()
    {
        // The selected character is the human one
        return players[0];
    }

    public ZombieState[] GetPlayers()
    {
        return players;
    }

    static public bool GetMiddleInput
    {
        get
        {
            return actionButtonDown;
        }
    }

    static public GameState CurrentGameState
    {
        get
        {
            return instance.currentGameState;
        }
    }

    /// <summary>
    /// Repeating watchdog started by CheckGameDelay every cp.cuttime seconds. The first tick after
    /// a start finds the flag true and clears it; if nothing set it back to true before the next
    /// tick, the checking stops and the event master is told that no one is playing.
    /// </summary>
    private void CheckGame()
    {
        if (isHumanPlaying)
        {
            isHumanPlaying = false;
        }
        else
        {
            stopChecking();
            instance.currentEventMaster.noOneIsPLaying = true;
        }
    }

    /// <summary>
    /// Setting the flag before cancelling means any later CheckGameDelay starts with a
    /// human-playing state; the string must match the CheckGame method name.
    /// </summary>
    public void stopChecking()
    {
        isHumanPlaying = true;
        CancelInvoke("CheckGame");
    }

    /// <summary>
    /// Restarts the watchdog from a clean state: any earlier repeating invoke is cancelled first,
    /// so two schedules never run together.
    /// </summary>
    public void CheckGameDelay()
    {
        isHumanPlaying = true;
        stopChecking();
        InvokeRepeating("CheckGame", cp.cuttime, cp.cuttime);
    }

    /// <summary>
    /// True only when both the mode and the state match; throws if no instance exists.
    /// </summary>
    static public bool CheckModeStatus(GameMode mode, GameState state)
    {
        return instance.currentGameMode == mode && instance.currentGameState == state;
    }
    static public GameMode CurrentGameMode
    {
        get
        {
            return instance.currentGameMode;
        }
    }

    /// <summary>
    /// True for the three track races, and also when no instance exists, so code running without a
    /// GameMaster behaves as in a race.
    /// </summary>
    static public bool RunningEvent
    {
        get
        {
            // Not defined instance asume is running in the editor
            return (instance == null || instance.currentGameMode == GameMode.sprint100 || 
                    instance.currentGameMode == GameMode.sprint400 || 
                    instance.currentGameMode == GameMode.hurdling110);
        }
    }

    static public bool ThrowEvent
    {
        get
        {
            return (instance.currentGameMode == GameMode.hammerThrow ||
                    instance.currentGameMode == GameMode.javelinThrow);
        }
    }

    static public RaceMaster GetRaceMaster
    {
        get
        {
            return instance.raceMaster;
        }
    }

    static public LongJumpMaster GetLongJumpMaster
    {
        get
        {
            return instance.longJumpMaster;
        }
    }

    /// <summary>
    /// Unlike the other static accessors, this one returns an empty string rather than reading a
    /// missing instance.
    /// </summary>
    static public String GameModeName
    {
        get
        {
            if (instance == null)
            {
                return String.Empty;
            }
            return instance.currentGameMode.ToString();
        }
    }

    /// <summary>
    /// Shows the fault animation and plays the first fault sound of the current event master.
    /// </summary>
    public void GenericFault()
    {
        faultAnimator.SetTrigger("show");
        SoundManager.Instance.playSFX(currentEventMaster.faultSounds[0]);
    }
    
    /// <summary>
    /// Chooses the fault counter trigger from the event's fault count: with a count of 1, pole
    /// vault fires "fault2" and other events fire "fault1". Races then schedule RestarFault after 3
    /// seconds and switch the race flow to Fault; pole vault does not change the flow status here.
    /// </summary>
    public void CallFault()
    {
        counterAnimator.SetBool("hide",false);
        if (currentGameMode == GameMode.poleVault )
        {
            counterAnimator.SetTrigger("fault" + (currentEventMaster.faultCount + 1));
        }else if (RunningEvent)
        {
            counterAnimator.SetTrigger("fault" + currentEventMaster.faultCount);
        }
        else
        {
            counterAnimator.SetTrigger("fault" + currentEventMaster.faultCount);
        }
        if (RunningEvent)
        {
            RestartFaultDelay(3);
            GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.Fault);
        }
        else
        {
            if (currentGameMode != GameMode.poleVault)
            {
                GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.Fault);
            }
        }
    }

    public void StartFault()
    {
        if (RunningEvent)
        {
            GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.Fault);
        }
        else
        {
            GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.Fault);
        }
    }
    /// <summary>
    /// Stops the fixture and invokes RestarFault by name after the delay, so renaming that method
    /// breaks this call.
    /// </summary>
    public void RestartFaultDelay(float delay)
    {
        GameFlowManager.ShutdownFixture();
        Invoke("RestarFault", delay);
    }

    /// <summary>
    /// Pause state is read from the flow manager status rather than from a local flag.
    /// </summary>
    static public bool isPaused
    {
        get
        { 

            return GameFlowManager.CurrentFlowStatus == GameFlowManager.FlowStatus.Paused;
        }
    }
    static public bool isPlaying
    {
        get
        {
            return !isPaused && GameFlowManager.CurrentFlowStatus == GameFlowManager.FlowStatus.Playing;
        }
    }
    static public bool isStartFault
    {
        get
        {
            return instance.currentEventMaster.isStartFault;
        }
    }

    /// <summary>
    /// Rounds per match come from the master that runs the mode; the three races share raceMaster,
    /// and menu returns 0.
    /// </summary>
    static public int RaceRoundsPerMatch
    {
        get
        {
            switch(CurrentGameMode)
            {
            case GameMode.sprint100:
            case GameMode.hurdling110:
            case GameMode.sprint400:
                return instance.raceMaster.matchRounds;                        
            case GameMode.hammerThrow:
                return instance.hammerMaster.matchRounds;

            case GameMode.javelinThrow:
                return instance.javelinMaster.matchRounds;
            case GameMode.poleVault:
                return instance.poleVaultMaster.matchRounds;
            case GameMode.longJump:
                return instance.longJumpMaster.matchRounds;
            default: return 0;            
            }
        }
    }

    /// <summary>
    /// True for the jump and throw disciplines, false for the races and menu.
    /// </summary>
    static public bool IsDistanceGame()
    {
        if(CurrentGameMode == GameMode.hammerThrow || CurrentGameMode == GameMode.javelinThrow ||
                CurrentGameMode == GameMode.longJump || CurrentGameMode == GameMode.poleVault)
            return true;
        return false;
    }

    /// <summary>
    /// Reads the round counter from the same master that RaceRoundsPerMatch uses for the mode.
    /// </summary>
    static public int CurrentRaceRoundNumber
    {
        get
        {
            switch(CurrentGameMode)
            {
            case GameMode.sprint100:
            case GameMode.hurdling110:
            case GameMode.sprint400:
                return instance.raceMaster.currentRound;
            case GameMode.hammerThrow:
                return instance.hammerMaster.currentRound;
            case GameMode.javelinThrow:
                return instance.javelinMaster.currentRound;
            case GameMode.poleVault:
                return instance.poleVaultMaster.currentRound;
            case GameMode.longJump:
                return instance.longJumpMaster.currentRound;
            default: return 0;
            }
        }
    }

    static public int CurrentLongJumpRoundNumber
    {
        get
        {
            return instance.longJumpMaster.currentRound;

        }

    }

    static public CameraFollow CameraFollow
    {
        get
        {
            return cameraFollow;
        }
    }

    /// <summary>
    /// FixedUpdate eases Time.timeScale toward this value, so setting it gives gradual slow motion
    /// instead of a jump.
    /// </summary>
    static public float targetTimeScale = 1f;

    /// <summary>
    /// With fewer than 3 faults the round is reset, advanced and restarted at the countdown: a
    /// count of 2 gives another attempt, while a count of 3 restarts the whole event from Pregame.
    /// </summary>
    public void RestarFault()
    {          
        counterAnimator.SetBool("hide",true);
        SoundManager.Instance.playButtonSFXAsync();
        if (currentEventMaster.faultCount < 3)
        {
            Reset(false);
            currentEventMaster.HideAllHUD();            
            currentEventMaster.AdvanceRound();
            SetGameState(GameState.Countdown);

            if (RunningEvent)
            {                
                GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.Playing);
            }
            else
            {
                GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.Playing);
            }
        }
        else
        {
            RestartEvent();
        }
    }

    /// <summary>
    /// Saves the mode and the current scene name for the awards scene to read before loading it.
    /// </summary>
    public void GoToAwardsScene()
    {
        goAwardScene.SetActive(false);
        SoundManager.Instance.playButtonSFXAsync();
        if (loadingPanel != null) loadingPanel.SetActive(true);
        AwardsSceneManager.gameMode = CurrentGameMode;
        SaveData.Instance.nextSceneToLoad = Application.loadedLevelName;
        TouchBlocker.Instance.Deactivate();
        Application.LoadLevel(awardScene);
    }

    /// <summary>
    /// The state is stored before the switch, so the coroutines started here already see it.
    /// Pregame does a full reset, Countdown and Playing start their coroutines, and EndRound shows
    /// the mid-game flow.
    /// </summary>
    public void SetGameState(GameState newState)
    {
        currentGameState = newState;
        switch (newState)
        {
            case GameState.Pregame:
                Reset(true);
                break;
            case GameState.Ready:
                break;
            case GameState.Countdown:
                StartCoroutine(CountdownRoutine());
                break;
            case GameState.Playing:
                StartCoroutine(PlayRoutine());
                break;
            case GameState.EndRound:
                EndRound();
                break;
            case GameState.Lost:
                break;
            case GameState.Won:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stops all coroutines first so a running countdown or play routine cannot keep driving the
    /// old round, then fully resets and returns to Pregame.
    /// </summary>
    public void RestartEvent()
    {
        counterAnimator.SetBool("hide", true);
        SoundManager.Instance.playButtonSFXAsync();
        StopAllCoroutines();
        faultCount = 0;
        Reset(true);
        SetGameState(GameState.Pregame);
        if (RunningEvent)
        {
            GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.PreGame);
        }
        else
        {
            GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.PreGame);
        }
        currentEventMaster.HideAllHUD();
        TouchBlocker.Instance.Deactivate();
    }

    public void SwitchGameMode(string modeName)
    {
        Application.LoadLevel(modeName);
    }

    public void ToModeSelect()
    {
        SoundManager.Instance.playButtonSFXAsync();
        currentEventMaster.HideAllHUD();
        loadingPanel.SetActive(true);
        TouchBlocker.Instance.Deactivate();
        Application.LoadLevel(modeSelectionScene);
    }

    /// <summary>
    /// Entered through OnPreGameStartGameButtonPressed after OnRoundBegin; moves the flow to
    /// Playing and starts the countdown.
    /// </summary>
    public void BeginMatch()
    {
        SoundManager.Instance.playButtonSFXAsync();
        currentEventMaster.HideAllHUD();
        if (RunningEvent)
        {
            GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.Playing);
        }
        else
        {
            GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.Playing);
        }
        SetGameState(GameState.Countdown);
        TouchBlocker.Instance.Deactivate();
    }

    /// <summary>
    /// Hides the HUD at once and calls BeginMatch by name after the delay.
    /// </summary>
    public void BeginMatchDelay(float delay)
    {
        currentEventMaster.HideAllHUD();
        Invoke("BeginMatch",delay);
    }
    
    /// <summary>
    /// Used between race rounds: the round advances but the flow only goes to PreMiddleGame and the
    /// state to Ready, waiting for a new start instead of counting down.
    /// </summary>
    public void ReadyRound()
    {
        Reset(false);
        currentEventMaster.AdvanceRound();

        if (RunningEvent)
        {
            GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.PreMiddleGame);
        }
        else
        {
            GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.PreMiddleGame);
        }

        SetGameState(GameState.Ready);
        TouchBlocker.Instance.Deactivate();
    }

    /// <summary>
    /// Used between rounds of the jump and throw events: resets, advances the round and goes
    /// straight to the countdown.
    /// </summary>
    public void BeginRound()
    {
        SoundManager.Instance.playButtonSFXAsync();
        Reset(false);
        currentEventMaster.AdvanceRound();

        if (RunningEvent)
        {
            GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.Playing);
        }
        else
        {
            GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.Playing);
        }

        SetGameState(GameState.Countdown);
        TouchBlocker.Instance.Deactivate();
    }

    public void TogglePause()
    {
        if (!GameMaster.isPaused)
        {
            Pause();
        }
        else
        {
            Unpause();
        }
    }

    /// <summary>
    /// Stops the inactivity watchdog while paused; in races it records the pause start for
    /// UnpauseRoutine, and in the 100 m it also pauses finger tapping when that is on.
    /// </summary>
    public void Pause()
    {
        SoundManager.Instance.playButtonSFXAsync();
        stopChecking();
        if (RunningEvent)
        {
            pauseTime = Time.time;
            if (currentGameMode == GameMode.sprint100)
            {
                if (raceMaster.fingerTapping)
                    FingerTapping.instance.Pause();
            }
        }
        currentEventMaster.HideAllHUD();
        GameFlowManager.Pause();
    }

    /// <summary>
    /// Restores normal time scale and restarts the inactivity watchdog before leaving the paused
    /// status.
    /// </summary>
    public void Unpause()
    {
        SoundManager.Instance.playButtonSFXAsync();
        Time.timeScale = 1.0f;        
        CheckGameDelay();
        GameFlowManager.Unpause();
    }

    /// <summary>
    /// Cancels the event on the master and, in races, on every player before loading the
    /// mode-selection scene.
    /// </summary>
    public void CancelEvent()
    {
        SoundManager.Instance.playButtonSFXAsync();
        currentEventMaster.HideAllHUD();
        currentEventMaster.CancelEvent();
        if (RunningEvent)
        {
            foreach (ZombieState zombie in players)
            {
                zombie.CancelEvent();
            }
        }
        GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.ModeSelection);
        loadingPanel.SetActive(true);
        TouchBlocker.Instance.Deactivate();
        Application.LoadLevel(modeSelectionScene);
        TouchBlocker.Instance.Deactivate();        
    }

    /// <summary>
    /// Blocks touches and hands BeginMatch to OnRoundBegin to run afterwards; BeginMatch removes
    /// the block again.
    /// </summary>
    public void OnPreGameStartGameButtonPressed()
    {
        TouchBlocker.Instance.Activate();
        SoundManager.Instance.playButtonSFXAsync();
        
        Amanda.OnRoundBegin(currentEventMaster.currentRound, new Amanda.doActionAfterThis(this.BeginMatch));
    }

    public void OnPreGameExitGameButtonPressed()
    {
        TouchBlocker.Instance.Activate();
        SoundManager.Instance.playButtonSFXAsync();
        
        Amanda.OnRoundBegin(currentEventMaster.currentRound, new Amanda.doActionAfterThis(this.CancelEvent));
    }

    /// <summary>
    /// Races continue through ReadyRound so a new start is prepared; other events continue through
    /// BeginRound. Both run after OnRoundEnd gets the round and the human's end position.
    /// </summary>
    public void OnMidgameContinueGameButtonPressed()
    {
        TouchBlocker.Instance.Activate();
        SoundManager.Instance.playButtonSFXAsync();
        
        if (RunningEvent)
        {
            Amanda.OnRoundEnd(currentEventMaster.currentRound, GetHumanPlayer().getEndPosition(), new Amanda.doActionAfterThis(this.ReadyRound));
        }
        else
        {
            Amanda.OnRoundEnd(currentEventMaster.currentRound, GetHumanPlayer().getEndPosition(), new Amanda.doActionAfterThis(this.BeginRound));
        }        
    }

    public void OnMidgameRestartGameButtonPressed()
    {
        TouchBlocker.Instance.Activate();
        SoundManager.Instance.playButtonSFXAsync();
        
        Amanda.OnRoundEnd(currentEventMaster.currentRound, GetHumanPlayer().getEndPosition(), new Amanda.doActionAfterThis(this.RestartEvent));
    }

    public void OnMidgameExitGameButtonPressed()
    {
        TouchBlocker.Instance.Activate();
        SoundManager.Instance.playButtonSFXAsync();
        
        Amanda.OnRoundEnd(currentEventMaster.currentRound, GetHumanPlayer().getEndPosition(), new Amanda.doActionAfterThis(this.CancelEvent));
    }

    public void OnPostgameEndGameButtonPressed()
    {
        TouchBlocker.Instance.Activate();
        SoundManager.Instance.playButtonSFXAsync();
        
        Amanda.OnRoundEnd(currentEventMaster.currentRound, GetHumanPlayer().getEndPosition(), new Amanda.doActionAfterThis(this.GoToAwardsScene));
    }

    public void OnPostgameRestartGameButtonPressed()
    {
        TouchBlocker.Instance.Activate();
        SoundManager.Instance.playButtonSFXAsync();
        
        Amanda.OnRoundEnd(currentEventMaster.currentRound, GetHumanPlayer().getEndPosition(), new Amanda.doActionAfterThis(this.RestartEvent));
    }

    public void OnPostgameExitGameButtonPressed()
    {
        TouchBlocker.Instance.Activate();
        SoundManager.Instance.playButtonSFXAsync();
        
        Amanda.OnRoundEnd(currentEventMaster.currentRound, GetHumanPlayer().getEndPosition(), new Amanda.doActionAfterThis(this.ToModeSelect));
    }

    /// <summary>
    /// Same as the other round-end buttons, but the action comes from the caller, so the touch
    /// block lifts only if that action deactivates it.
    /// </summary>
    public void OnTrainingButtonPressed(Amanda.doActionAfterThis action)
    {        
        TouchBlocker.Instance.Activate();
        SoundManager.Instance.playButtonSFXAsync();
        
        Amanda.OnRoundEnd(currentEventMaster.currentRound, GetHumanPlayer().getEndPosition(), action);
    }

    /// <summary>
    /// Resets the UI, time scale, AI, players and the event master; fullReset also clears endMatch.
    /// ResetCallback runs last so listeners see a finished reset.
    /// </summary>
    private void Reset(bool fullReset)
    {
        GameFlowManager.allowPauseCountdown = false;
        uiManager.DeactivateAllDataBoards();
        uiManager.DeactivateAllHUDGroups();
        downCount.SetBool("hide", true);
        Time.timeScale = 1.0f;
        playerEndedRound = false;

        if (iaManager != null)
        {
            iaManager.LoadIA();
        }

        foreach (ZombieState zombie in players)
        {
            if (zombie != null)
            {
                zombie.Reset(fullReset);
            }
        }

        if (fullReset)
        {
            endMatch = false;
        }
        currentEventMaster.Reset(fullReset);

        CameraFollow.SetCameraPreset("Close");

        if (ResetCallback != null)
        {
            ResetCallback();
        }
    }

    /// <summary>
    /// Only races set players here, always four; single-player events call SetPlayers(1) from
    /// Start.
    /// </summary>
    public void SetPlayers()
    {
        if (RunningEvent)
            SetPlayers(4);        
    }

    /// <summary>
    /// The count is capped at 4, so SetPlayers(6) places four players at the track layout's "Start"
    /// positions for the mode, taken in order.
    /// </summary>
    public void SetPlayers(int newPlayerCount)
    {
        newPlayerCount = Mathf.Min(newPlayerCount, 4);

        playerCount = newPlayerCount;

        Vector3[] startingPositions = trackLayout.GetStartingPositions(currentGameMode, "Start", newPlayerCount);

        for (var i = 0; i < playerCount; ++i)
        {
            players[i].startingPosition = startingPositions[i];
        }
    }

    /// <summary>
    /// In a race ended by a start fault nothing happens here. Other races switch to PostGame after
    /// 3 seconds through an invoke by name; non-race events switch at once and set endMatch, which
    /// LateUpdate reads.
    /// </summary>
    private void EndMatch()
    {
        currentEventMaster.HideAllHUD();

        if (!isStartFault || !RunningEvent)
        {
            if (RunningEvent)
            {
                GameFlowManager.QuitPauseUI();
                Invoke("SwichtStatusDelayPostGame", 3);
            }
            else
            {                
                GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.PostGame);
                endMatch = true;
            }
        }
    }

    /// <summary>
    /// Targets of the invokes by name in EndMatch and EndRound; the strings must keep matching
    /// these names.
    /// </summary>
    void SwichtStatusDelayPostGame()
    {
        GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.PostGame);
    }

    void SwichtStatusDelayMidGame()
    {
        GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.MidGame);
    }

    /// <summary>
    /// Same rule as EndMatch, but it leads to the MidGame screen and leaves endMatch unchanged.
    /// </summary>
    private void EndRound()
    {
        currentEventMaster.HideAllHUD();

        if (!isStartFault || !RunningEvent)
        {
            if (RunningEvent)
            {
                GameFlowManager.QuitPauseUI();
                Invoke("SwichtStatusDelayMidGame", 3);
            }
            else
            {
                GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.MidGame);
            }
        }
    }

    /// <summary>
    /// Shows the mid-game UI and counts from 3 down to 0, firing "number3" to "number0" about one
    /// second apart, with pause disabled meanwhile. The first trigger fires on a later fixed step,
    /// because Time.time must be strictly greater than the start time.
    /// </summary>
    public IEnumerator UnpauseRoutine()
    {
        // Set final game mode user interface
        currentEventMaster.ShowMidGUI();
        currentEventMaster.DeactivateButtons();
        GameFlowManager.QuitPauseUI();

        SetAllowPause(false);
        downCount.SetBool("hide", false);
        float nextCountTime = Time.time;
        int count = 3;
        while (count >= 0)
        {
            downCount.speed = 1f;
            if (Time.time > nextCountTime)
            {
                downCount.SetTrigger("number" + count);
                count--;
                nextCountTime = Time.time + 1.0f;
            }
            yield return new WaitForFixedUpdate();
        }
        SetAllowPause(true);
        currentEventMaster.ActivateButtons();

        // The pause time added to raceMaster.pauseTime includes the countdown: paused at 20 and
        // resumed at 27 adds 7 seconds.
        if (RunningEvent)
        {
            if (currentGameMode == GameMode.sprint100)
            {
                if (raceMaster.fingerTapping)
                    FingerTapping.instance.UnPause();
            }
            raceMaster.pauseTime = raceMaster.pauseTime + (Time.time - pauseTime);            
            GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.Playing);
        }
        else
        {            
            GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.Playing);
        }
    }

    /// <summary>
    /// English uses the "downcountN" triggers and other languages use the "numberN" ones. Each
    /// branch checks once per fixed step for a quit to mode selection, a human fault or a pause
    /// before advancing the count.
    /// </summary>
    private IEnumerator CountdownRoutine()
    {
        bool english = LocaleLoader.instance.getActualLanguage().CompareTo(LocaleLoader.LocaleLanguage.English.ToString()) == 0;
        bool cancelled = false;
        float nextCountTime = Time.time;
        downCount.SetBool("hide", false);
        
        switch (currentGameMode)
        {
            case GameMode.sprint100:
            case GameMode.sprint400:
            case GameMode.hurdling110:

            // Show generic GUI, per discipline. This is the one with Pause and Message boards
            currentEventMaster.ShowStartingUI();

            int count;

            // After a fault the first countdown trigger also fires before the loop; both paths
            // start from 4.
            if (raceMaster.faultCount > 0)
            {
                count = 4;

                if (english)
                {
                    downCount.SetTrigger("downcount4");
                }
                else
                {
                    downCount.SetTrigger("number3");
                }
            }
            else
            {
                count = 4;
            }
            // The count goes 4 to 0 at ticks about one second apart: 4 shows the first number, 3
            // arms the race and running buttons, 2 shows the next, 1 shows nothing new, and 0 sets
            // Playing and fires the start gun.
            while (count >= 0 && !cancelled)
            {
                // Check for ModeSelection incase player quits right at the startline.
                cancelled = GameFlowManager.CurrentFlowStatus == GameFlowManager.FlowStatus.ModeSelection;
                                
                // A human fault during the countdown ends the loop at once, hides the countdown
                // and lets the event master handle the start fault.
                if (GetHumanPlayer().onFault)
                {
                    count = -1;
                    downCount.SetBool("hide", true);                    
                    currentEventMaster.StartFault();
                }
                else
                {
                    if (GameFlowManager.CurrentFlowStatus != GameFlowManager.FlowStatus.Paused)
                    {
                        if (Time.time > nextCountTime && (!GetHumanPlayer().onFault))
                        {
                            downCount.speed = 1f;
                            // On a first attempt all four runners are locked at speed 4 until the
                            // start, so no one can leave early; this needs four entries in
                            // players.
                            if (count == 4)
                            {
                                raceMaster.isRacePrepared = false;
                                if (raceMaster.faultCount == 0)
                                {
                                    //Parche para evitar las salidas en falso
                                    for (int i = 0; i < 4; i++)
                                    {
                                        players[i].runningBehaviour.currentRunSpeed = 4;
                                        players[i].runningBehaviour.currentMode = ZombieRun.RunMode.Locked;
                                    }
                                }
                                if (english)
                                {
                                    downCount.SetTrigger("downcount4");
                                }
                                else
                                {
                                    downCount.SetTrigger("number3");
                                }
                            }
                            else if (count == 3)
                            {
                                raceMaster.isRacePrepared = true;
                                raceMaster.ActivateRunningButtons();
                                if (english)
                                {
                                    downCount.SetTrigger("downcount3");
                                }
                                else
                                {
                                    downCount.SetTrigger("number2");
                                }
                            }
                            else if (count == 2)
                            {
                                if (english)
                                {
                                    downCount.SetTrigger("downcount2");
                                }
                                else
                                {
                                    downCount.SetTrigger("number1");
                                }
                            }
                            else if (count == 0)
                            {
                                currentGameState = GameState.Playing;
                                cameraFollow.SwitchToJavelin();
                                downCount.SetTrigger("downcount0");

                                if (startGun != null && RunningEvent)
                                    SoundManager.Instance.playSFX(startGun);  
                            }
                            count--;
                            nextCountTime = Time.time + 1.0f;
                        }
                    }
                    else
                    {
                        // While paused the animation freezes and the next tick keeps moving one
                        // second ahead, so counting resumes one second after the pause ends.
                        downCount.speed = 0f;
                        nextCountTime = Time.time + 1.0f;

                    }

                    yield return new WaitForFixedUpdate();
                }
            }
            break;

            case GameMode.longJump:
            case GameMode.poleVault:
            case GameMode.javelinThrow:
            case GameMode.hammerThrow:
                // Show generic GUI, per discipline. This is the one with Pause and Message boards
                currentEventMaster.ShowStartingUI();
                // Jump and throw events use a short count: 1 shows the first trigger, then 0 shows
                // "downcount0" and sets Playing when a start gun is assigned.
                count = 1;

                while (count >= 0 && !cancelled)
                {
                    // Check for ModeSelection incase player quits right at the startline.
                    cancelled = GameFlowManager.CurrentFlowStatus == GameFlowManager.FlowStatus.ModeSelection;

                    if (GetHumanPlayer().onFault)
                    {
                        count = -1;
                        downCount.SetBool("hide", true);
                        currentEventMaster.StartFault();
                    }
                    else
                    {
                        if (GameFlowManager.CurrentFlowStatus != GameFlowManager.FlowStatus.Paused)
                        {
                            if (Time.time > nextCountTime)
                            {
                                if (count == 0)
                                {
                                    if (startGun != null)
                                    {
                                        downCount.SetTrigger("downcount0");
                                        currentGameState = GameState.Playing;
                                    }
                                }
                                else
                                {
                                    downCount.SetTrigger("downcount4");
                                }
                                count--;
                                nextCountTime = Time.time + 1.0f;
                            }
                        }
                        else
                        {
                            nextCountTime = Time.time + 1.0f;
                        }

                        yield return new WaitForFixedUpdate();
                    }
                }
                break;

            default:

                break;
        };
      

        // A quit during the countdown skips Playing, so PlayRoutine never starts for a cancelled
        // round.
        if(!cancelled)
            SetGameState(GameState.Playing);
    }

    /// <summary>
    /// Waits for the event master's own routine to finish, then acts on its status: Active leads to
    /// the mid-game screen, and Ended or Fault ends the match.
    /// </summary>
    private IEnumerator PlayRoutine()
    {

        yield return StartCoroutine(currentEventMaster.EventRoutine());
        switch (currentEventMaster.getCurrentStatus())
        {
            case  EventMaster.EventStatus.Active:
                EndRound();
                break;
            case EventMaster.EventStatus.Ended:
                EndMatch();
                break;
            case EventMaster.EventStatus.Fault:
                EndMatch();
                break;
            default:
                break;
        }        
    }

    /// <summary>
    /// Awake runs before Start, so the instance, track layout, UI manager, camera and discipline
    /// masters are found here before Start uses them.
    /// </summary>
    void Awake()
    {
        init();
        instance = this;
        SoundManager.Instance.playMusic(SoundManager.Instance.standsMusic);        

        trackLayout = GetComponent<TrackLayout>();
        uiManager = FindObjectOfType<UIManager>();

        cameraFollow = FindObjectOfType<CameraFollow>();
        GetDiciplinesMasters();

        loadingPanel.SetActive(false);

        SetAllowPause(false);
    }

    // Use this for initialization
    void Start()
    {
       

        // Each race sets the finish line at its distance past the start line: 100 m gives
        // startingLineX + 100. Hurdles also place hurdles per lane and tell AI players about them.
        // Hammer throw leaves endingLineX unchanged.
        switch (currentGameMode)
        {
            case GameMode.sprint100:
                SetPlayers();
                raceMaster.endingLineX = raceMaster.startingLineX + 100;
                
                currentEventMaster = raceMaster;
                break;
            case GameMode.sprint400:
                SetPlayers();
                raceMaster.endingLineX = raceMaster.startingLineX + 400;
                currentEventMaster = raceMaster;
                break;
            case GameMode.hurdling110:
                SetPlayers();
                raceMaster.endingLineX = raceMaster.startingLineX + 110;
                raceMaster.SetHurdlesBySenda();
                for (int i = 0; i < players.Length; ++i)
                {
                    if (players[i].AIControlled)
                    {
                        players[i].GetComponent<ZombieAI>().SetVallas();
                    }


                }
                currentEventMaster = raceMaster;
                break;

            case GameMode.longJump:
                SetPlayers(1);
                raceMaster.endingLineX = raceMaster.startingLineX + 40;
                currentEventMaster = longJumpMaster;
                break;

            case GameMode.poleVault:                    
                SetPlayers(1);
                raceMaster.endingLineX = raceMaster.startingLineX + 38;
                currentEventMaster = poleVaultMaster;
                break;

            case GameMode.javelinThrow:
                SetPlayers(1);
                raceMaster.endingLineX = raceMaster.startingLineX + 30;
                currentEventMaster = javelinMaster;
                break;

            case GameMode.hammerThrow:    
                SetPlayers(1);
                currentEventMaster = hammerMaster;
                break;
        }

        // Pregame runs a full Reset, which calls currentEventMaster, so this must come after the
        // switch above assigns it.
        SetGameState(GameState.Pregame);

        currentEventMaster.HideAllHUD();

        if (RunningEvent)
        {
            GameFlowManager.SwitchStatusRaceMode(GameFlowManager.FlowStatus.PreGame);
        }
        else
        {
            GameFlowManager.SwitchStatus(GameFlowManager.FlowStatus.PreGame);
        }
    }
    
    /// <summary>
    /// Time.timeScale moves toward targetTimeScale by at most slowMotionChangeRate per fixed step:
    /// from 1 to 0.2 at a rate of 0.1 takes eight steps.
    /// </summary>
    void FixedUpdate()
    {
        
        Time.timeScale = Mathf.MoveTowards(Time.timeScale, targetTimeScale, slowMotionChangeRate);
        // In debug builds only, keys 1 to 4 call raceMaster.Cheat with that number and T prints
        // the AI state.
        if (Debug.isDebugBuild)
        {
            // SATRTFAULT CHEAT
            if (Input.GetKey(KeyCode.Alpha1))
            {
                Log.D("metiste el cheat para salir primero");
                raceMaster.Cheat(1);
            }
            if (Input.GetKey(KeyCode.Alpha2))
            {
                Log.D("metiste el cheat para salir seg");
                raceMaster.Cheat(2);
            }
            if (Input.GetKey(KeyCode.Alpha3))
            {
                Log.D("metiste el cheat para salir ter");
                raceMaster.Cheat(3);
            }
            if (Input.GetKey(KeyCode.Alpha4))
            {
                Log.D("metiste el cheat para salir ultimo");
                raceMaster.Cheat(4);
            }
            if (Input.GetKey(KeyCode.T))
            {
                raceMaster.printIA();
            }
        }
    }

    void OnValidate()
    {
    }

    private void GetDiciplinesMasters()
    {
        raceMaster = GetComponent<RaceMaster>();
        longJumpMaster = GetComponent<LongJumpMaster>();
        poleVaultMaster = GetComponent<PoleVaultMaster>();
        javelinMaster = GetComponent<JavelinMaster>();
        hammerMaster = GetComponent<HammerMaster>();
        audioPlayer = GetComponent<AudioSource>();
    }

    void LateUpdate()
    {

        // The back key opens the back-button handling only when the match is over and the human
        // did not win; otherwise it toggles pause if allowed.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))
        {

            if (endMatch && !GetHumanPlayer().wonRace)
            {
                backButtonPressed();
            }

            else if (allowPause)
            {
                TogglePause();
            }

            else
            {
                // If the user has lost, dont make anything when back button is pressed
            }
        }
    }

}
