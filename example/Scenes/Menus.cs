/*
 * Builds the three menu scenes (ZO-Menu, ZO-CharacterSelector, ZO-Profile) from a few shared
 * helpers. Each scene starts with MenuCanvas for its camera, canvas and loading panel, then builds
 * the panels, bars and zombie objects it needs. The screen's controlling script is added last,
 * with those objects passed in by field name. ZO-Menu finds its camera by the MainCamera tag, so
 * MenuCanvas must run before that lookup.
 */
using B = Build;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds an Image panel with one localised Label child for each (name, key) pair. With no
    /// pairs the panel is bare, as the touch blocker's is.
    /// </summary>
    static GameObject MenuPanel(string name, GameObject parent, params (string name, string key)[] labels)
    {
        var panel = B.Obj(name, parent);
        B.Add<Image>(panel);
        foreach (var (n, key) in labels) Label(n, panel, key);
        return panel;
    }

    // What every menu screen holds: the main camera, the canvas, the loading panel and the touch blocker.
    static GameObject MenuCanvas(out GameObject loading)
    {
        // The MainCamera tag is how Menu later finds this camera to attach cameraMenu.
        B.Add<Camera>(B.Obj("Main Camera", null, "MainCamera"));
        var canvas = B.Obj("Canvas");
        B.Add<CanvasScaler>(canvas);
        // The panel goes back through out, and each scene passes it to its script as loadingPanel.
        loading = MenuPanel("LoadingPanel", canvas, ("LoadingText", "ui.loading"));
        B.Add<TouchBlocker>(B.Obj("TouchBlocker", canvas), ("Panel", MenuPanel("TouchBlockerPanel", canvas)));
        return canvas;
    }

    // The banner's space at the top of a menu (the ad stand-in shows no banner: 0 high).
    static void MenuAdSpace(GameObject canvas)
    {
        // AdSpaceController reads the CanvasScaler that MenuCanvas put on the canvas, so
        // MenuAdSpace only works on a canvas made by MenuCanvas; otherwise GetComponent returns
        // null.
        var layout = B.Add<VerticalLayoutGroup>(B.Obj("Layout", canvas));
        B.Add<AdSpaceController>(layout.gameObject, ("layout", layout), ("demoSpace", B.UI<Image>("AdSpace", layout.gameObject)),
            ("scaler", canvas.GetComponent<CanvasScaler>()));
    }

    // The eight zombies in CharacterSelector's order, each tagged with its name (the screens find the chosen one by tag).
    static GameObject[] MenuZombies(GameObject parent)
    {
        // Eight entries, indexed like CharacterSelector's image order, and passed as the scripts'
        // characters array.
        var zombies = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            string name = CharacterSelector.ConvertZombieImageOrderToZombieName(i).ToString();
            // The name is used twice: as the object's name and as its tag.
            zombies[i] = B.Obj(name, parent, name);
        }
        return zombies;
    }

    /// <summary>
    /// Five stat bars in a fixed order: power, speed, resistance, technical, selfesteem. Callers
    /// wire bars[0] as powerBar through bars[4] as selfesteemBar, so this order must match them.
    /// The suffix keeps two sets apart on one canvas, and active false builds a set hidden.
    /// </summary>
    static Image[] MenuBars(GameObject parent, string suffix, bool active = true)
    {
        var bars = new Image[5];
        string[] names = { "power", "speed", "resistance", "technical", "selfesteem" };
        for (int i = 0; i < 5; i++) { bars[i] = B.UI<Image>(names[i] + suffix, parent); bars[i].gameObject.SetActive(active); }
        return bars;
    }

    [Scene("ZO-Menu")]
    static void Menu()
    {
        var canvas = MenuCanvas(out var loading);
        MenuAdSpace(canvas);
        var zombie = B.Obj("MenuZombie", null, 0, 0);
        // FindWithTag only succeeds because MenuCanvas has already created the tagged camera.
        B.Add<cameraMenu>(GameObject.FindWithTag("MainCamera"), ("playerTarget", zombie.transform));
        foreach (var (n, key) in new[] { ("PlayButton", "ui.play"), ("TrainingButton", "ui.training"), ("ProfileButton", "ui.profile"), ("SettingsButton", "ui.settings") })
            B.Add<Button>(Label(n, canvas, key).gameObject);
        var trainer = B.Obj("Trainer", canvas);
        B.Add<TrainerMenuManager>(trainer, ("hand", B.Obj("Hand", trainer)), ("handAngle", new Vector3(0, 0, 30)));
        Label("TrainerText", trainer, "ui.trainingavaliable");
        var exit = MenuPanel("ExitPanel", canvas, ("ExitText", "ui.exit"), ("ExitYes", "ui.yes"), ("ExitNo", "ui.no"));
        var notification = MenuPanel("NotificationPanel", canvas, ("NotificationText", "ui.notification.ask"), ("NotificationYes", "ui.yes"), ("NotificationNo", "ui.no"));
        // hasBackScene is false because the main menu is the root screen.
        B.Add<MainMenu>(B.Obj("MainMenu", canvas), ("loadingPanel", loading), ("hasBackScene", false), ("exitPanel", exit),
            ("notificationPanel", notification), ("trainer", trainer), ("btnExit", B.UI<Button>("ExitButton", canvas)),
            ("gameURL", "https://www.facebook.com/ZombieOlympics"), ("helpURL", "https://www.rentevio.com/zombie-olympics/help"));

        // the Play Games configurators of each build, switched on by AmandaConfigurator
        var configurators = new GameObject[6];
        // The configurators array holds achievements at 0..2 and leaderboards at 3..5, each in
        // build order release, debug, iOS. For example, i = 1 fills slot 1 with
        // "AchievementsConfiguratordebug." and slot 4 with "LeaderboardsConfiguratordebug.", both
        // with the "debug." prefix.
        string[] builds = { "", "debug.", "ios." };
        for (int i = 0; i < 3; i++)
        {
            // Built inactive, so OnEnable does not run yet. When one is switched on and
            // AchievementsConfigurator.Instance already points to another object, OnEnable
            // destroys the new one's object.
            KeptAchievements(configurators[i] = B.Obj("AchievementsConfigurator" + builds[i], null, active: false), builds[i]);
            KeptLeaderboards(configurators[3 + i] = B.Obj("LeaderboardsConfigurator" + builds[i], null, active: false), builds[i]);
        }
        B.Add<AmandaConfigurator>(B.Obj("AmandaConfigurator"), ("achievementsConfiguratorAndroidRelease", configurators[0]),
            ("achievementsConfiguratorAndroidDebug", configurators[1]), ("achievementsConfiguratorIOS", configurators[2]),
            ("leaderboardsConfiguratorAndroidRelease", configurators[3]), ("leaderboardsConfiguratorAndroidDebug", configurators[4]),
            ("leaderboardsConfiguratorIOS", configurators[5]));
        // ZO-Menu gets its own RewardManager, in addition to the one Kept builds.
        B.Add<RewardManager>(B.Obj("RewardManager"), ("enableRewards", true));
    }

    [Scene("ZO-CharacterSelector")]
    static void CharacterSelection()
    {
        var canvas = MenuCanvas(out var loading);
        var sure = MenuPanel("AreYouSurePanel", canvas, ("AreYouSureText", "ui.areyousure"), ("AcceptButton", "ui.ok"), ("CancelButton", "ui.cancel"));
        var bars = MenuBars(canvas, "Bar");
        // The zombies sit under their own root object, outside the canvas. The accept and back
        // buttons are labelled Buttons made inline.
        B.Add<CharacterSelector>(B.Obj("CharacterSelector", canvas), ("loadingPanel", loading), ("areyousurePanel", sure),
            ("btnAccept", B.Add<Button>(Label("BtnAccept", canvas, "ui.ok").gameObject)),
            ("btnExit", B.Add<Button>(Label("BtnExit", canvas, "ui.back").gameObject)),
            ("characters", MenuZombies(B.Obj("Zombies"))), ("country", B.Text("Country", canvas)),
            ("playerName", B.UI<InputField>("PlayerName", canvas)), ("powerBar", bars[0]), ("speedBar", bars[1]),
            ("resistanceBar", bars[2]), ("technicalBar", bars[3]), ("selfesteemBar", bars[4]));
    }

    [Scene("ZO-Profile")]
    static void Profile()
    {
        var canvas = MenuCanvas(out var loading);
        MenuAdSpace(canvas);
        var notifications = MenuPanel("NotificationsPanel", canvas, ("NotificationText", "ui.notification.ask"), ("NotificationYes", "ui.yes"), ("NotificationNo", "ui.no"));
        var noVideo = MenuPanel("NoVideoPanel", canvas, ("NoVideoText", "ui.novideo"), ("NoVideoOk", "ui.ok"));
        var window = MenuPanel("TrainingWindow", canvas, ("VideoButton", "ui.watchvideo"), ("CancelButton", "ui.cancel"));
        window.SetActive(false); // the scene holds it closed: ProfileViewer opens it as a popup
        // Eight faces, one per zombie. Each gets a blank 64x64 texture as a sprite with its pivot
        // at the corner, so the Image has a sprite to show before ProfileViewer sets one.
        var faces = new Image[8];
        for (int i = 0; i < 8; i++)
            faces[i] = B.Add<Image>(B.Obj("Face" + i, window), ("sprite", Sprite.Create(new Texture2D(64, 64, TextureFormat.RGB24, false), new Rect(0, 0, 64, 64), Vector2.zero)));
        var trainingButton = B.UI<Button>("TrainingButton", canvas);
        // RewardCountDown writes its text into the training button's own label.
        B.Add<RewardCountDown>(trainingButton.gameObject, ("btnTxt", B.Text("TrainingButtonText", trainingButton.gameObject)));
        var bars = MenuBars(canvas, "Bar");
        // A second set of bars, built inactive, wired to the *BarImprove fields beside the normal
        // bars.
        var improve = MenuBars(canvas, "BarImprove", false);
        foreach (var (n, key) in new[] { ("GoButton", "ui.go"), ("MedalsButton", "ui.medals"), ("ChangeButton", "ui.change") })
            B.Add<Button>(Label(n, canvas, key).gameObject);
        B.Add<ProfileViewer>(B.Obj("ProfileViewer", canvas), ("loadingPanel", loading), ("notificationsPanel", notifications),
            ("noVideoPanel", noVideo), ("lights", B.Obj("Lights")), ("trainingButton", trainingButton), ("trainingWindow", window),
            ("waittext", B.Text("WaitText", window)), ("trainingTitleText", B.Text("TrainingTitle", window)),
            ("timer", B.Text("Timer", window)), ("characters", MenuZombies(B.Obj("Zombies"))),
            ("actualFace", B.UI<Image>("ActualFace", window)), ("faces", faces),
            ("country", B.Text("Country", canvas)), ("playerName", B.Text("PlayerName", canvas)),
            ("powerBar", bars[0]), ("speedBar", bars[1]), ("resistanceBar", bars[2]), ("technicalBar", bars[3]), ("selfesteemBar", bars[4]),
            ("powerBarImprove", improve[0]), ("speedBarImprove", improve[1]), ("resistanceBarImprove", improve[2]),
            ("technicalBarImprove", improve[3]), ("selfesteemBarImprove", improve[4]));
    }
}
