/*
 * Builds the shared body of every event scene and returns its pieces in an EventParts, so each
 * event's builder can add its own objects to them. EventScene adds the tuning values, camera and
 * track, HUD and overlays, and the fixture for a race or a field event. It then adds the
 * GameMaster and RaceMaster, and last the players and the camera follow, which needs the human's
 * transform. Later steps take references built by earlier ones, so the order matters. Zombie
 * builds and wires one athlete. The helpers build boards, gauges, labels, popups, the trainer
 * dialog, the results table and the share panel. ControlPanelValues and IAValues set the numbers
 * for running and for rivals.
 */
using B = Build;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;

// The pieces of an event scene that the scene builders add to (their master, hurdles, pole, javelin...).
public class EventParts
{
    /// <summary>
    /// track holds the start and finish lines, start holds one marker per player, and prefabs is
    /// built inactive.
    /// </summary>
    public GameObject master, canvas, hud, track, start, blocks, prefabs;
    public GameMaster gameMaster;
    public RaceMaster raceMaster;
    public UIManager uiManager;
    public GameFlowManager flow;
    /// <summary>
    /// Only one of fixture and single is assigned, chosen by the singleFixture argument; the other
    /// stays null.
    /// </summary>
    public UIFixture fixture;          // races
    public SingleFixture single;       // field events
    public UIdialog dialog;
    public CameraFollow cameraFollow;
    public ControlPanel panel;
    public IAmanager ia;
    public ZombieState[] players;      // [0] is the human's
}

public static partial class Scenes
{
    // What every event scene shares: the GameMaster with its RaceMaster (RaceRounds too for the races), the HUD,
    // the flow manager and its fixture, the overlays, the camera, the track with one start per player, the players
    // (the first is the human's, the others run under ZombieAI), the ControlPanel's and IAmanager's values.
    public static EventParts EventScene(GameMaster.GameMode mode, int playerCount, bool singleFixture, int matchRounds = 3, int maxFailures = 3)
    {
        var p = new EventParts();
        // True only for the 100, 400 and 110 modes; only these get RaceRounds further down.
        bool running = mode == GameMaster.GameMode.sprint100 || mode == GameMaster.GameMode.sprint400 || mode == GameMaster.GameMode.hurdling110;
        // Built only when no SkeletonListMaster instance exists yet. Its eight assets are new and
        // empty, named after ZombieNames values 0 to 7.
        if (SkeletonListMaster.Instance == null)
        {
            var skeletons = new SkeletonDataAsset[8];
            for (int i = 0; i < 8; i++) { skeletons[i] = ScriptableObject.CreateInstance<SkeletonDataAsset>(); skeletons[i].name = ((ZombieState.ZombieNames)i).ToString(); }
            B.Add<SkeletonListMaster>(B.Obj("SkeletonListMaster"), ("zombis", skeletons));
        }
        // Both tuning objects come first, because the GameMaster, RaceMaster and every athlete are
        // given them.
        p.panel = ControlPanelValues(B.Add<ControlPanel>(B.Obj("ControlPanel")));
        p.ia = IAValues(B.Add<IAmanager>(B.Obj("IAmanager")));

        // camera and track: the start line at x 0, the blocks where runners wait for the gun
        var cam = B.Obj("Main Camera", null, "MainCamera");
        // The camera sits 10 units back on z; every CameraFollow preset offset also uses z -10.
        cam.transform.position = new Vector3(0, 0, -10);
        B.Add<Camera>(cam);
        p.track = B.Obj("MainTrack");
        // The starting line is at x 0 and the finish line at x 100. RaceMaster receives the
        // starting line's transform as StartingLinePos.
        var startLine = B.Obj("StartingLine", p.track, 0, 0);
        B.Obj("FinishLine", p.track, 100, 0);
        p.start = B.Obj("Start", p.track);
        // Blocks sits half a unit behind the starting line. Each ZombieRun receives its transform
        // as landOffSet.
        p.blocks = B.Obj("Blocks", p.track, -0.5f, 0);
        p.prefabs = B.Obj("Prefabs", null, null, false);

        // HUD
        p.canvas = B.Obj("Canvas");
        var ui = B.Obj("UIManager", p.canvas);
        B.Add<EventSystem>(ui);
        var statusBox = B.UI<Image>("StatusBox", p.canvas).gameObject;
        // The boards sit 300 units left and right at height -40; UIManager receives them as
        // dataBoardLeft and dataBoardRight.
        var time = Board("TimeBoard", statusBox, -300);
        var speed = Board("SpeedBoard", statusBox, 300);
        p.hud = B.Obj("HUD", p.canvas);
        var run = B.Obj("RunningControls", p.hud);
        var runButtons = new[] { B.UI<Button>("LeftRunButton", run), B.UI<Button>("RightRunButton", run) };
        var action = B.Obj("ActionControls", p.hud);
        var actionButton = B.UI<ActionButtonScript>("ActionButton", action);
        var trigger = B.Add<EventTrigger>(action);  // the button's own script calls the action; EventMaster.EventEnd lets go through this
        // UIManager collects the run pair, the single action button and four gauges. hammerSpin
        // has a maximum of 360; the other three have a maximum of 1.
        p.uiManager = B.Add<UIManager>(ui, ("dataBoardLeft", time), ("dataBoardRight", speed),
            ("runningControls", B.Add<HUDGroupManager>(run, ("runButtons", runButtons))),
            ("actionControls", B.Add<HUDGroupManager>(action, ("buttons", new Button[] { actionButton }))),
            ("powerBar", Gauge("PowerBar", p.hud, 1)), ("staminaBar", Gauge("StaminaBar", p.hud, 1)),
            ("hammerSpin", Gauge("HammerSpin", p.hud, 360)), ("angleDial", Gauge("AngleDial", p.hud, 1)));

        // These three animators are added bare. GameMaster receives them as downCount,
        // counterAnimator and faultAnimator.
        var downCount = B.Add<Animator>(B.Obj("DownCount", p.canvas));
        var counter = B.Add<Animator>(B.Obj("FaultCounter", p.canvas));
        var faultAnim = B.Add<Animator>(B.Obj("FaultSign", p.canvas));
        var loading = B.Obj("LoadingPanel", p.canvas);
        var goAwards = B.UI<Button>("GoToAwardsButton", p.canvas).gameObject;
        var blocker = B.Obj("TouchBlocker", p.canvas);
        B.Add<TouchBlocker>(blocker, ("Panel", B.UI<Image>("BlockerPanel", blocker).gameObject));

        // overlays
        var layer = B.Obj("TransparencyLayer", p.canvas);
        B.Add<ShowTransparency>(layer, ("layer", B.UI<Image>("Dim", layer).gameObject));
        var fingers = B.Obj("FingerTapping", p.hud);
        B.Add<FingerTapping>(fingers, ("fingers", B.Obj("Fingers", fingers)), ("leftTap", B.Obj("LeftTap", fingers)), ("rightTap", B.Obj("RightTap", fingers)));
        var popups = B.Obj("PopUpTrain", p.canvas);
        // Both train popups use the same locale key and share the scene's one loading panel.
        B.Add<PopUpTrainManager>(popups, ("popupRound", Popup("TrainPopupRound", popups, "ui.trainingavaliable")),
            ("popupLose", Popup("TrainPopupLose", popups, "ui.trainingavaliable")), ("loadingPanel", loading));

        // flow: pause, fixture
        var pause = B.UI<Button>("PauseButton", p.canvas).gameObject;
        var pauseScreen = B.Obj("PauseScreen", p.canvas);
        var fixtureObj = B.Obj(singleFixture ? "SingleFixture" : "Fixture", p.canvas);
        // The intro key comes from the mode name in lower case; for example, sprint100 gives
        // ui.sprint100.intro.
        p.dialog = Dialog(fixtureObj, loading, "ui." + mode.ToString().ToLower() + ".intro");
        if (singleFixture)
        {
            var marks = B.Obj("MarksWindow", fixtureObj);
            p.single = B.Add<SingleFixture>(fixtureObj, ("preGame", B.Obj("PreGame", fixtureObj)), ("midGame", B.Obj("MidGame", fixtureObj)),
                ("endGame", B.Obj("EndGame", fixtureObj)), ("faultGame", B.Obj("FaultGame", fixtureObj)), ("pauseGame", B.Obj("PauseGame", fixtureObj)),
                ("marksWindow", marks), ("continueButton", B.UI<Button>("ContinueButton", fixtureObj).gameObject),
                ("tryagainButton", B.UI<Button>("TryAgainButton", fixtureObj).gameObject),
                ("markText", B.Text("Mark", marks)), ("placeText", B.Text("Place", marks)), ("attemptsText", B.Text("Attempts", marks)), ("dialog", p.dialog));
        }
        else
        {
            var timeWindow = B.Obj("TimeWindow", fixtureObj);
            var preGame = B.Obj("PreGame", fixtureObj);
            var bracket = new GameObject[4];    // the round about to be run: heats, last chance, semifinal, final
            // Bracket0 to Bracket3 use the keys runs.run_0 to runs.run_3 and go to fullfixture in
            // that order as roundBase, lastChance, semiFinal and grandFinalSemi.
            for (int i = 0; i < 4; i++) bracket[i] = Popup("Bracket" + i, preGame, "runs.run_" + i);
            p.fixture = B.Add<UIFixture>(fixtureObj, ("preGame", preGame), ("fixturePregame", B.Add<fullfixture>(preGame, ("roundBase", bracket[0]),
                ("lastChance", bracket[1]), ("semiFinal", bracket[2]), ("grandFinalSemi", bracket[3]))), ("midGame", B.Obj("MidGame", fixtureObj)),
                ("endGame", B.Obj("EndGame", fixtureObj)), ("readyGame", B.Obj("ReadyGame", fixtureObj)), ("faultGame", B.Obj("FaultGame", fixtureObj)),
                ("zombieHelp", B.Obj("ZombieHelp", fixtureObj)), ("timewindow", timeWindow),
                ("continueButton", B.UI<Button>("ContinueButton", fixtureObj).gameObject), ("tryagainButton", B.UI<Button>("TryAgainButton", fixtureObj).gameObject),
                ("dialog", p.dialog), ("zController", Results(timeWindow)));
        }
        // GameFlowManager gets both fixture fields, and exactly one of them is non-null here.
        p.flow = B.Add<GameFlowManager>(B.Obj("GameFlowManager"), ("statusBox", statusBox), ("pauseScreen", pauseScreen), ("pause", pause),
            ("fixture", p.fixture), ("fixtureSingle", p.single));

        // the GameMaster and the players
        p.master = B.Obj("GameMaster");
        // One fault sound per allowed failure; the default maxFailures of 3 gives FaultSound0 to
        // FaultSound2.
        var faultSounds = new AudioSource[maxFailures];
        for (int i = 0; i < faultSounds.Length; i++) faultSounds[i] = B.Sound("FaultSound" + i, p.master);
        // The array is handed to GameMaster while still empty and is filled by the player loop
        // below, after both masters exist.
        p.players = new ZombieState[playerCount];
        p.gameMaster = B.Add<GameMaster>(p.master, ("cp", p.panel), ("downCount", downCount), ("faultAnimator", faultAnim), ("counterAnimator", counter),
            ("startGun", B.Sound("StartGun", p.master)), ("modeSelectionScene", "ZO-DisciplineSelector"), ("awardScene", "ZO-Awards"),
            ("currentGameMode", mode), ("slowMotionChangeRate", 0.05f), ("iaManager", p.ia), ("goAwardScene", goAwards), ("loadingPanel", loading),
            ("players", p.players));
        // Pointer down and pointer up on the action group call ActionInputPressed and
        // ActionInputReleased, each as one EventTrigger entry on the trigger added with the HUD.
        foreach (var (id, call) in new (EventTriggerType, UnityEngine.Events.UnityAction<BaseEventData>)[] {
            (EventTriggerType.PointerDown, d => p.gameMaster.ActionInputPressed()), (EventTriggerType.PointerUp, d => p.gameMaster.ActionInputReleased()) })
        {
            var entry = new EventTrigger.Entry { eventID = id };
            entry.callback.AddListener(call);
            trigger.triggers.Add(entry);
        }
        B.Add<TrackLayout>(p.master, ("MainTrack", p.track));
        // matchRounds and maxFailures both default to 3.
        p.raceMaster = B.Add<RaceMaster>(p.master, ("StartingLinePos", startLine.transform), ("matchRounds", matchRounds), ("maxFailures", maxFailures),
            ("cp", p.panel), ("faultSounds", faultSounds));
        // The first three brackets set isThirdBad and isFourthBad; the final sets only
        // isFourthBad.
        if (running)
            B.Add<RaceRounds>(p.master, ("firstGame", Flow(false, false, true, true)), ("lowerBracket", Flow(false, false, true, true)),
                ("winnerBrackets", Flow(false, false, true, true)), ("finalBracket", Flow(false, false, false, true)));
        for (int i = 0; i < playerCount; i++)
        {
            // Lanes are 1.2 units apart going down from y -1. Player 0 is at -1, player 1 at -2.2,
            // and player 3 at -4.6, all at x -3.
            float y = -1 - 1.2f * i;
            B.Obj("Start" + i, p.start, -3, y);
            // Index 0 is named Player and is never AI; the others are Rival1, Rival2 and so on,
            // each with ai set to true.
            p.players[i] = Zombie(i == 0 ? "Player" : "Rival" + i, i, new Vector3(-3, y, 0), i > 0, p);
        }

        // All three targets are the human's transform. The Close, Far and Race presets are offset
        // from the target by (2, 1), (6, 2) and (4, 1.5).
        p.cameraFollow = B.Add<CameraFollow>(cam, ("playerTarget", p.players[0].transform), ("javelinTarget", p.players[0].transform),
            ("hammerTarget", p.players[0].transform), ("smoothing", 0.1f), ("distanceSwitchRate", 1f),
            ("presets", new[] { Preset("Close", 2, 1), Preset("Far", 6, 2), Preset("Race", 4, 1.5f) }));
        return p;
    }

    // A runner or athlete: state, running, jumping, body, effects and the Spine skeleton on a child.
    public static ZombieState Zombie(string name, int lane, Vector3 at, bool ai, EventParts p)
    {
        var go = B.Obj(name);
        go.transform.position = at;
        // A kinematic body with zero gravity scale, so the physics engine does not pull the
        // athlete down.
        B.Add<Rigidbody2D>(go, ("isKinematic", true), ("gravityScale", 0f));
        // The 1.6-high box is offset by half its height, so it runs from the object's origin up to
        // y 1.6.
        B.Add<BoxCollider2D>(go, ("size", new Vector2(0.5f, 1.6f)), ("offset", new Vector2(0, 0.8f)));
        // 4410 samples at 44100 Hz make a 0.1 s clip, which is used in all three sound slots.
        var clip = AudioClip.Create(name + "-sfx", 4410, 1, 44100, false);
        var fxObj = B.Obj("Fx", go);
        var fx = B.Add<FxManagment>(fxObj, ("au_Jadeos", new[] { clip }), ("au_Protestas", new[] { clip }), ("au_Running", new[] { clip }),
            ("fallSound", B.Sound("Fall", fxObj)), ("emitterAmount", 4));
        var skelObj = B.Obj("Skeleton", go);
        var skeleton = B.Add<SkeletonAnimation>(skelObj);
        // ZombieState is added directly, and its fields are set one by one below once the
        // animator, runner and jump exist. The animator is already given it here as zombistate.
        var state = go.AddComponent<ZombieState>();
        var anim = B.Add<ZombieSkeletonAnimator>(skelObj, ("ZombieSkeleton", skeleton), ("zombistate", state), ("MaxTimeAnim", 2.5f), ("MinTimeAnim", 0.5f));
        B.Add<ZombieSFXManager>(skelObj, ("skel", anim), ("stepSpeed", 0.35f), ("steps", fx));
        var runner = B.Add<ZombieRun>(go, ("runDirection", Vector2.right), ("landOffSet", p.blocks.transform), ("maxStamina", 100f),
            ("finalDecelerationTime", 1.5f), ("stepsPerSecs", 0.3f), ("endRaceAnimationOffset", 1.5f));
        var jump = B.Add<ZombieJump>(go);
        // The lane index becomes mySenda and, for a rival, also zombieAINumber, so rival i is AI
        // number i.
        B.Set(state, "mySenda", lane);
        B.Set(state, "AIControlled", ai);
        B.Set(state, "zombieAnimator", anim);
        B.Set(state, "runningBehaviour", runner);
        B.Set(state, "jumpingBehaviour", jump);
        B.Set(state, "fxManager", fx);
        B.Set(state, "panel", p.panel);
        if (ai) B.Add<ZombieAI>(go, ("zombieState", state), ("zombieAINumber", lane));
        return state;
    }

    // A HUD board: its title and value are written by the event's master (DataBoard.SetTitle / SetTime ...).
    static DataBoard Board(string name, GameObject parent, float x)
    {
        var go = B.UI<Image>(name, parent).gameObject;
        go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, -40);
        return B.Add<DataBoard>(go, ("dataNameText", B.Text(name + " title", go)), ("dataText", B.Text(name + " value", go)));
    }

    static HUDGroupManager Gauge(string name, GameObject parent, float max)
    {
        var go = B.Obj(name, parent);
        // gaugeMax is the value that counts as a full gauge; Gauge is called with 1 or 360.
        return B.Add<HUDGroupManager>(go, ("gauge", B.UI<Image>(name + " fill", go)), ("gaugeMax", max));
    }

    static GameObject Popup(string name, GameObject parent, string key)
    {
        var go = B.Obj(name, parent);
        Label(name + " text", go, key);
        return go;
    }

    // A label showing localised text (LocalizedText fills it from locale.json when enabled).
    static Text Label(string name, GameObject parent, string key, bool active = true)
    {
        var t = B.Text(name, parent);
        B.Add<LocalizedText>(t.gameObject, ("localeStringCode", key));
        // The label is switched off only after LocalizedText is added, so it is filled when a
        // master enables it later.
        if (!active) t.gameObject.SetActive(false);
        return t;
    }

    // The trainer's face and words above the fixture.
    static UIdialog Dialog(GameObject parent, GameObject loading, string key)
    {
        var go = B.Obj("Dialog", parent);
        // The four mood images live under an inactive Moods object; only Face is visible at first.
        var faces = B.Obj("Moods", go, null, false);
        return B.Add<UIdialog>(go, ("face", B.UI<Image>("Face", go)), ("dialog", Label("Trainer", go, key)),
            ("happy", B.UI<Image>("Happy", faces)), ("normal", B.UI<Image>("Normal", faces)), ("mad", B.UI<Image>("Mad", faces)),
            ("sad", B.UI<Image>("Sad", faces)), ("notification", B.Obj("TrainNotification", go)), ("loadingPanel", loading));
    }

    // The race results: four rows (face, name, time), faces tagged by zombie name, the records and the share panel.
    static zombieController Results(GameObject parent)
    {
        var go = B.Obj("Results", parent);
        var rows = new UIzombie[4];
        for (int i = 0; i < 4; i++)
        {
            // Rows Place1 to Place4 go to the controller as first to fourth, each with face, flag,
            // hidden highlight, name and time.
            var row = B.Obj("Place" + (i + 1), go);
            rows[i] = B.Add<UIzombie>(row, ("zombieFace", B.UI<Image>("Face", row)), ("flag", B.UI<Image>("Flag", row)),
                ("hightlight", B.Obj("Highlight", row, null, false)), ("name", B.Text("Place" + (i + 1) + " name", row)),
                ("clock", B.Text("Place" + (i + 1) + " time", row)));
        }
        var faces = B.Obj("Faces", go, null, false);
        // Called three times, so the hidden Faces object holds twenty-four images, eight per mood
        // in ZombieNames order.
        Image[] Faces(string mood)
        {
            var list = new Image[8];
            for (int i = 0; i < 8; i++)
            {
                string zombie = ((ZombieState.ZombieNames)i).ToString();
                list[i] = B.Add<Image>(B.Obj(mood + zombie, faces, zombie));
            }
            return list;
        }
        var best = B.Text("Best mark", go);
        var round = B.Text("Round", go);
        return B.Add<zombieController>(go, ("firstZombie", rows[0]), ("secondZombie", rows[1]), ("thirdZombie", rows[2]), ("fourthZombie", rows[3]),
            ("sadFaces", Faces("Sad")), ("happyFaces", Faces("Happy")), ("normalFaces", Faces("Normal")), ("sharePanel", SharePanel(parent)),
            ("records", new[] { B.Add<FixtureRecords>(best.gameObject) }), ("actualRound", B.Add<FixtureRecords>(round.gameObject)));
    }

    static SharePanelMaster SharePanel(GameObject parent)
    {
        // Built inactive under the caller's parent, which is the time window, rather than under
        // Results.
        var go = B.Obj("SharePanel", parent, null, false);
        var buttons = B.Obj("ShareButtons", go);
        B.UI<Button>("ShareButton", buttons);
        return B.Add<SharePanelMaster>(go, ("bg", B.UI<Image>("Background", go)),
            ("goodJobMessage", Popup("GoodJob", go, "ui.share.title")), ("newRecordMessage", Popup("NewRecord", go, "ui.share.title")),
            ("firstMarkMessage", Popup("FirstMark", go, "ui.share.firstmark")), ("googleMarketLogo", B.Obj("GooglePlay", go)),
            ("itunesMarketLogo", B.Obj("AppStore", go)), ("scoreText", B.Text("Share score", go)), ("playerNameText", B.Text("Share name", go)),
            ("uiButtons", buttons), ("preparedSprites", B.Obj("ScreenshotSprites", go, null, false)));
    }

    /// <summary>
    /// The arguments map in order to isFirstBad through isFourthBad.
    /// </summary>
    static RaceRounds.RoundFlow Flow(bool first, bool second, bool third, bool fourth) =>
        new RaceRounds.RoundFlow { isFirstBad = first, isSecondBad = second, isThirdBad = third, isFourthBad = fourth };

    static CameraPreset Preset(string name, float x, float y) => new CameraPreset { name = name, offsetValue = new Vector3(x, y, -10) };

    // Running values: ~10 m/s top speed, a tap pair adds ~1 m/s; in the 400 m, flat out, stamina falls in ~15 s
    // to about a third, where the speed it allows (~70%) spends no more than it regains.
    static ControlPanel ControlPanelValues(ControlPanel cp)
    {
        // The running curves below are given as time and value pairs.
        cp.cuttime = 3;
        cp.accelerationCurveRunning = B.Curve(0, 1, 0.25f, 0.8f, 1, 0.3f);
        cp.learningCurveRunning = B.Curve(0, 0.9f, 1, 1);
        cp.decelerationCurvePenalty = B.Curve(0, 0.5f, 1, 1);
        cp.consumeRunningRatio = 1;
        // The top speeds are 10, 9.5 and 10.5 for the 100, 110 and 400, so the hurdles run is the
        // slowest flat out.
        cp.acceleration100 = 1.2f; cp.deceleration100 = 6; cp.maxRunSpeed100 = 10;
        cp.acceleration110 = 1.2f; cp.deceleration110 = 6; cp.maxRunSpeed110 = 9.5f;
        cp.jumpPower110 = 8; cp.gravity110 = 20; cp.penalizacionPorGolpe110 = 0.5f; cp.hurdleJumpDifficulty = 1;
        cp.decelerationDuringJumpInHurdles = 1; cp.decelerationCurveDuringJumpInHurdles = B.Curve(0, 0.5f, 1, 1);
        cp.acceleration400 = 1.2f; cp.deceleration400 = 5; cp.maxRunSpeed400 = 10.5f;
        // Flat out, stamina is spent at 8 and regained at 6 in the same units.
        cp.staminaRegen = 6; cp.staminaConsume = 8;
        cp.staminaCurvePenalty = B.Curve(0, 0.4f, 0.25f, 0.6f, 1, 1);
        cp.staminaCurveBar = B.Curve(0, 0, 0.7f, 0.3f, 1, 1);
        cp.staminaRegenerationCurveBar = B.Curve(0, 1, 1, 0.3f);
        return cp;
    }

    // Rivals run at the player's average (at least the floor), a little slower in the heats, a little faster in the final.
    static IAmanager IAValues(IAmanager ia)
    {
        ia.IARunningSpeedLosing = B.Curve(0, 0, 1, 0.08f);
        ia.IARunningSpeedWinning = B.Curve(0, -0.08f, 1, 0);
        // Four curves, one per round from the heats to the final, with the last ranging from 0.92
        // to 1.02.
        ia.IARunningTopSpeed = new[] { B.Curve(0, 0.85f, 1, 0.95f), B.Curve(0, 0.85f, 1, 0.95f), B.Curve(0, 0.9f, 1, 1), B.Curve(0, 0.92f, 1, 1.02f) };
        ia.IAFinalDifficult = B.Curve(0, 1, 1, 1.05f);
        ia.IARoundsNotRunningDifficulty = new AnimationCurve[8];
        // The end value rises by 0.01 per index, from 1.00 at index 0 to 1.07 at index 7.
        for (int i = 0; i < 8; i++) ia.IARoundsNotRunningDifficulty[i] = B.Curve(0, 0.8f, 1, 1 + 0.01f * i);
        // Against the top speeds, these floors are 75% of the 100's 10, about 68% of the 110's
        // 9.5, and about 57% of the 400's 10.5.
        ia.floorSpeed100 = 7.5f; ia.floorSpeed110 = 6.5f; ia.floorSpeed400 = 6;
        ia.secondsToCheckInRunning = 0.5f; ia.hurdlePenalization = 0.7f;
        return ia;
    }
}
