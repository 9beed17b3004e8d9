/*
 * Builds the object trees of two scenes, each marked with a Scene attribute by its name: ZO-Awards
 * and ZO-Training. Both begin with CeremonyFrame, which adds the camera, canvas and touch blocker
 * and returns the loading panel that the scene's master later receives. Every screen text is a
 * Label carrying a locale key, and CeremonyButton pairs a Button with such a label. Objects built
 * inactive stay hidden until a master switches them on. Each scene ends by adding its master
 * component, which is given the arrays and objects built before it, so that call must stay after
 * every part it names.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using B = global::Build;

// ZO-Awards (the podium after an event) and ZO-Training (ten seconds of tapping with the coach).
public static partial class Scenes
{
    /// <summary>
    /// Builds a Button with a localised label child named after the button. When active is false,
    /// the whole button is switched off after its label is added. It returns the button's
    /// GameObject, not the Button component.
    /// </summary>
    static GameObject CeremonyButton(string name, GameObject parent, string key, bool active = true)
    {
        var button = B.UI<Button>(name, parent).gameObject;
        Label(name + " label", button, key);
        if (!active) button.SetActive(false);
        return button;
    }

    /// <summary>
    /// Both ceremony scenes start here. The camera gets the MainCamera tag, and the canvas comes
    /// back through the out parameter for the rest of the layout. The returned LoadingPanel image
    /// is what the scene master receives as loadingPanel.
    /// </summary>
    static GameObject CeremonyFrame(out GameObject canvas)
    {
        B.Add<Camera>(B.Obj("Main Camera", null, "MainCamera"));
        canvas = B.Obj("Canvas");
        var blocker = B.Obj("TouchBlocker", canvas);
        B.Add<TouchBlocker>(blocker, ("Panel", B.UI<Image>("BlockerPanel", blocker).gameObject));
        return B.UI<Image>("LoadingPanel", canvas).gameObject;
    }

    [Scene("ZO-Awards")]
    static void Awards()
    {
        var loading = CeremonyFrame(out var canvas);
        Label("Title", canvas, "ui.awards.title");

        // the podium: each step holds the eight zombies (ZombieNames order), the one from SaveData is shown
        var podium = B.Obj("Podium", canvas);
        // Local helper that makes one text object per zombie, so that index i and ZombieNames
        // value i name the same zombie. It runs once for each of first, second and third place,
        // giving three arrays of eight.
        GameObject[] Step(string place)
        {
            var step = B.Obj(place, podium);
            var zombies = new GameObject[8];
            for (int i = 0; i < 8; i++) zombies[i] = B.Text(place + " " + (ZombieState.ZombieNames)i, step, ((ZombieState.ZombieNames)i).ToString()).gameObject;
            return zombies;
        }
        var first = Step("First");
        var second = Step("Second");
        var third = Step("Third");

        var disciplines = new GameObject[7];
        // Seven hidden titles, one per entry of Disciplines and in that order; the awards master
        // receives them as disciplines.
        for (int i = 0; i < 7; i++) disciplines[i] = Label("Discipline " + Disciplines[i], canvas, "disciplines." + Disciplines[i], false).gameObject;
        // the player's medal by place; a fourth place or lower is no medal
        var medals = new GameObject[4];
        var medalKeys = new[] { "medal.gold", "medal.silver", "medal.bronze", "ui.awards.nomedal" };
        // All four objects share the name Medal, so only their index tells them apart: 0 gold, 1
        // silver, 2 bronze, 3 the no-medal text.
        for (int i = 0; i < 4; i++) medals[i] = Label("Medal", canvas, medalKeys[i], false).gameObject;

        // the buttons: continue, share, leaderboards (shown after a new best) and "play again" with the discipline's name
        var buttons = B.Obj("Buttons", canvas);
        CeremonyButton("Continue", buttons, "ui.awards.continue");
        CeremonyButton("Share", buttons, "ui.share_button");
        var leaderboards = CeremonyButton("Leaderboards", buttons, "ui.leaderboards");
        B.Add<LeaderboardsButtonController>(leaderboards);
        // HasToShowLeaderboardButton sits on the whole Buttons group and is given the Button of
        // the Leaderboards object, which also carries its LeaderboardsButtonController.
        B.Add<HasToShowLeaderboardButton>(buttons, ("btnLeaderboard", leaderboards.GetComponent<Button>()));
        // LoadDiscipline's order: 100, 110, long jump, javelin, 400, hammer, pole vault
        var again = new GameObject[7];
        // Button i takes its name from Disciplines[againOrder[i]]. For example, again[1] is named
        // after Disciplines[2] and again[4] after Disciplines[1], so the array follows
        // LoadDiscipline's order, not the order of Disciplines.
        var againOrder = new[] { 0, 2, 3, 5, 1, 6, 4 };
        for (int i = 0; i < 7; i++) again[i] = CeremonyButton("Again " + Disciplines[againOrder[i]], buttons, "ui.awards.restart", false);

        // the share panel: the picture that is shared (score, logo), its own buttons
        var share = B.Obj("SharePanel", canvas, null, false);
        Label("ShareTitle", share, "ui.awards.share.title");
        var shareButtons = B.Obj("ShareButtons", share);
        CeremonyButton("ShareClose", shareButtons, "ui.back");
        CeremonyButton("ShareSend", shareButtons, "ui.share_button");
        // The share panel starts inactive. The whole Buttons group is listed in
        // otherButtonsToHide, and the panel's own back and send buttons sit in ShareButtons, which
        // the master receives as uiButtons.
        B.Add<SharePanelAwardsMaster>(share, ("bg", B.UI<Image>("ShareBackground", share)), ("scoreText", B.Text("Score", share)),
            ("uiButtons", shareButtons), ("preparedSprites", B.Obj("ShareLogo", share, null, false)), ("otherButtonsToHide", new[] { buttons }),
            ("googleMarketLogo", B.UI<Image>("GooglePlayLogo", share).gameObject), ("itunesMarketLogo", B.UI<Image>("AppStoreLogo", share).gameObject));

        var rate = B.Obj("RatePopup", canvas);
        Label("RateMessage", rate, "ui.awards.rate");
        CeremonyButton("Rate", rate, "ui.rate");
        CeremonyButton("Later", rate, "ui.awards.later");
        // The rate popup is built active under the canvas; a PopUpRateManager on a separate object
        // receives it as popup.
        B.Add<PopUpRateManager>(B.Obj("PopUpRateManager", canvas), ("popup", rate));

        // Added last, after every object it names exists. Continuing from the awards leads back to
        // ZO-DisciplineSelector through backScene.
        B.Add<AwardsSceneManager>(B.Obj("AwardsSceneManager"), ("loadingPanel", loading), ("backScene", "ZO-DisciplineSelector"),
            ("disciplines", disciplines), ("firstPlaceZombies", first), ("secondPlaceZombies", second), ("thirdPlaceZombies", third),
            ("disciplinesButtons", again), ("sharePanel", share), ("medals", medals));
    }

    [Scene("ZO-Training")]
    static void Training()
    {
        // The same frame as the awards; the loading panel goes to TrainingMaster, whose backScene
        // below is ZO-Profile.
        var loading = CeremonyFrame(out var canvas);

        // the zombie runs on a turning floor, its steps heard as it goes faster
        var floor = B.Obj("WorldFloor");
        var zombie = B.Obj("Zombie", floor);
        var skeleton = B.Add<SkeletonAnimation>(zombie);
        // The animation times 0.3 to 2 are shorter than the 0.5 to 2.5 that Zombie gives to event
        // athletes.
        var animator = B.Add<ZombieSkeletonAnimator>(zombie, ("ZombieSkeleton", skeleton), ("MinTimeAnim", 0.3f), ("MaxTimeAnim", 2f));
        var steps = new AudioClip[3];
        // Each clip holds 8820 samples at 44100 Hz on one channel, so it lasts 0.2 s. The same
        // three clips fill all three sound slots of FxManagment.
        for (int i = 0; i < 3; i++) steps[i] = AudioClip.Create("step" + i, 8820, 1, 44100, false);
        var fx = B.Add<FxManagment>(zombie, ("au_Running", steps), ("au_Jadeos", steps), ("au_Protestas", steps), ("emitterAmount", 3));
        var sfx = B.Add<ZombieSFXManager>(zombie, ("skel", animator), ("stepSpeed", 0.35f), ("steps", fx));
        // The confetti holder sits at the scene root, outside the canvas, and starts inactive.
        var confettis = B.Obj("Confettis", null, null, false);
        B.Add<ParticleSystem>(confettis);

        var title = Label("Title", canvas, "ui.training", false).gameObject;
        var staminaGroup = B.Obj("TrainingBar", canvas, null, false);
        var left = B.UI<Button>("LeftRunButton", staminaGroup);
        var right = B.UI<Button>("RightRunButton", staminaGroup);
        // Each run button's image property is set to an Image added on the button's own object.
        left.image = B.Add<Image>(left.gameObject);
        right.image = B.Add<Image>(right.gameObject);
        // The same two buttons go to the stamina HUD as runButtons and to TrainingMaster as
        // btnLeft and btnRight.
        var stamina = B.Add<HUDGroupManager>(staminaGroup, ("runButtons", new[] { left, right }), ("gauge", B.UI<Image>("Bar", staminaGroup)));
        var clockGroup = B.Obj("Clock", canvas, null, false);
        var clock = B.Add<HUDGroupManager>(clockGroup);
        var countDown = B.Obj("CountDown", clockGroup, null, false);
        B.Text("Time", countDown);

        var intro = B.Obj("TrainerIntro", canvas, null, false);
        Label("TrainerSays", intro, "ui.trainer.intro");
        Label("TapToBegin", intro, "ui.trainer.tap");
        var trainer = B.UI<Image>("Trainer", canvas).gameObject;
        trainer.SetActive(false);
        var done = B.Obj("TrainingCompleted", canvas, null, false);
        Label("Done", done, "ui.trainer.done");
        CeremonyButton("Accept", done, "ui.ok");
        var failed = B.Obj("TrainingFailed", canvas, null, false);

        // the tap help for a new player: a finger on each run button in turn
        var fingersGroup = B.Obj("FingerTapping", canvas);
        var fingers = B.Obj("Fingers", fingersGroup);
        Label("FingersHelp", fingers, "ui.trainer.fingers");
        B.Add<FingerTapping>(fingersGroup, ("fingers", fingers), ("leftTap", B.UI<Image>("LeftFinger", fingers).gameObject),
            ("rightTap", B.UI<Image>("RightFinger", fingers).gameObject), ("tapTime", 0.25f));

        // a tap every 0.15 s or faster counts whole (1/60 of the bar), one a second or slower nothing; the pace falls faster when it is high
        B.Add<TrainingMaster>(B.Obj("TrainingMaster"), ("loadingPanel", loading), ("backScene", "ZO-Profile"),
            ("hudStamina", stamina), ("hudCountDown", clock), ("animator", animator), ("worldFloor", floor),
            ("trainingCompletedInfo", done), ("trainingFailedInfo", failed), ("title", title), ("countDown", B.Add<CountDown>(countDown)),
            ("trainingIncreaseFactor", 1f / 60), ("speedIncreaseFactor", 0.1f), ("speedDecreaseFactor", 1f), ("maxSpeed", 2f), ("maxTime", 10),
            ("btnLeft", left), ("btnRight", right), ("confettis", confettis), ("stepsSimulator", sfx),
            ("trainingCurveGoal", B.Curve(0, 0, 1, 1)), ("tapRatioCurve", B.Curve(0, 1, 0.15f, 1, 1, 0)),
            ("decelerationCurve", B.Curve(0, 0.5f, 1, 1)), ("trainerIntro", intro), ("trainer", trainer));
    }
}
