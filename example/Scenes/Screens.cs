/*
 * Builds the medals, settings, discipline-selector and loading screens. All but the loading screen
 * sit on ScreensFrame's camera, canvas and layout and use ScreensButton for their buttons. The
 * Disciplines array sets both the medals table's rows and the selector's buttons. Each screen's
 * script is added last and gets its Text and button arrays in that same index order.
 */
using UnityEngine;
using UnityEngine.UI;

// ZO-Medals, ZO-Settings, ZO-DisciplineSelector and ZO-Loading.
public static partial class Scenes
{
    /// <summary>
    /// The order is relied on by index. DisciplineSelector takes buttons[3] as jumpBtn and
    /// buttons[6] as hammerBtn. Each entry also builds the localisation key "disciplines." + entry.
    /// </summary>
    static readonly string[] Disciplines = { "sprint100", "sprint400", "hurdling110", "longjump", "polevault", "javelinthrow", "hammerthrow" };

    // What every menu screen holds: the camera (cameraMenu on the menu's backdrop), the canvas whose top ad space
    // AdSpaceController sizes, and the loading panel. Returns the canvas's layout, the screen's content.
    static GameObject ScreensFrame(out GameObject loadingPanel)
    {
        var backdrop = Build.Obj("Backdrop");
        var camera = Build.Obj("Main Camera", null, "MainCamera");
        // A camera faces +z by default, so at z -11 the content at z 0 lies in front of it.
        camera.transform.position = new Vector3(0, 0, -11);
        Build.Add<Camera>(camera);
        Build.Add<cameraMenu>(camera, ("playerTarget", backdrop.transform));
        var canvas = Build.Obj("Canvas");
        // Unlike MenuAdSpace, the layout here is a UI child and AdSpaceController sits on the
        // canvas itself. The CanvasScaler is added inline so it can be passed straight to it.
        var layout = Build.UI<VerticalLayoutGroup>("Layout", canvas);
        Build.Add<AdSpaceController>(canvas, ("layout", layout), ("demoSpace", Build.UI<Image>("AdSpace", layout.gameObject)),
            ("scaler", Build.Add<CanvasScaler>(canvas)));
        // A plain image with no label, unlike the menu scenes' loading panel.
        loadingPanel = Build.UI<Image>("LoadingPanel", canvas).gameObject;
        return layout.gameObject;
    }

    // A button, with its localised label if it has a key.
    static GameObject ScreensButton(string name, GameObject parent, string key = null)
    {
        // The Image gives the Button a graphic to click. Without a key there is no label, and the
        // caller adds its own Text, as the settings switches do.
        var button = Build.UI<Image>(name, parent).gameObject;
        Build.Add<Button>(button);
        if (key != null) Label(name + " label", button, key);
        return button;
    }

    [Scene("ZO-Medals")]
    static void MedalsScreen()
    {
        var ui = ScreensFrame(out var loading);
        Label("Title", ui, "ui.medals");
        var table = Build.Obj("Table", ui);
        foreach (var (name, key) in new[] { ("Gold", "medal.gold"), ("Silver", "medal.silver"), ("Bronze", "medal.bronze"), ("Points", "ui.points") })
            Label(name, table, key);
        // n is 7 here. The four Text arrays are parallel, so row i's texts go to index i of
        // goldMedals, silverMedals, bronzeMedals and totalMedals.
        int n = Disciplines.Length;
        Text[] gold = new Text[n], silver = new Text[n], bronze = new Text[n], total = new Text[n];
        for (int i = 0; i < n; i++)
        {
            var row = Build.Obj("Row " + Disciplines[i], table);
            Label(Disciplines[i], row, "disciplines." + Disciplines[i]);
            gold[i] = Build.Text(Disciplines[i] + " gold", row);
            silver[i] = Build.Text(Disciplines[i] + " silver", row);
            bronze[i] = Build.Text(Disciplines[i] + " bronze", row);
            total[i] = Build.Text(Disciplines[i] + " points", row);
        }
        Label("Total", table, "ui.totalpoints");
        var totalPoints = Build.Text("Total points", table);
        ScreensButton("Back", ui, "ui.back");
        // Back from the medals screen leads to ZO-Profile; the settings and selector screens go
        // back to ZO-Menu.
        Build.Add<Medals>(Build.Obj("Medals"), ("loadingPanel", loading), ("backScene", "ZO-Profile"),
            ("goldMedals", gold), ("silverMedals", silver), ("bronzeMedals", bronze), ("totalMedals", total), ("totalPoints", totalPoints));
    }

    [Scene("ZO-Settings")]
    static void SettingsScreen()
    {
        var ui = ScreensFrame(out var loading);
        Label("Title", ui, "ui.settings");
        // the switches' labels are the script's to fill
        var music = Build.Text("Music", ScreensButton("MusicButton", ui));
        var sound = Build.Text("Sound", ScreensButton("SoundButton", ui));
        // Kept in a variable because the script needs the button itself as well as its text.
        var notificationButton = ScreensButton("NotificationButton", ui);
        var notification = Build.Text("Notifications", notificationButton);
        ScreensButton("Rate", ui, "ui.rate");
        ScreensButton("Credits", ui, "ui.credits");
        ScreensButton("Support", ui, "ui.support");
        ScreensButton("Back", ui, "ui.back");
        Build.Add<SettingsGameMaster>(Build.Obj("SettingsGameMaster"), ("loadingPanel", loading), ("backScene", "ZO-Menu"),
            ("musicTxt", music), ("sfxTxt", sound), ("notificationTxt", notification), ("buttonNotification", notificationButton));
    }

    [Scene("ZO-DisciplineSelector")]
    static void DisciplineSelectorScreen()
    {
        var ui = ScreensFrame(out var loading);
        Label("Title", ui, "ui.choosediscipline");
        var scroll = Build.UI<Image>("Scroll", ui).gameObject;
        Build.Add<ScrollRect>(scroll);
        // the list: one button every 300 units, the content as wide as the last one's place
        var content = Build.UI<Image>("Content", scroll).rectTransform;
        // With 7 disciplines the content is 300 × 6 = 1800 wide, matching the last button's x of
        // 1800.
        content.sizeDelta = new Vector2(300 * (Disciplines.Length - 1), 400);
        var buttons = new RectTransform[Disciplines.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = ScreensButton(Disciplines[i], content.gameObject, "disciplines." + Disciplines[i]).GetComponent<RectTransform>();
            // For example, i = 3 (longjump) is placed at x 900.
            buttons[i].anchoredPosition = new Vector2(300 * i, 0);
        }
        Build.Add<LeaderboardsButtonController>(ScreensButton("Leaderboards", ui, "ui.leaderboards"));
        ScreensButton("Back", ui, "ui.back");
        Build.Add<DisciplineSelector>(Build.Obj("DisciplineSelector"), ("loadingPanel", loading), ("backScene", "ZO-Menu"),
            ("scroll", scroll), ("scrollTransform", content), ("sprint100Btn", buttons[0]), ("sprint400Btn", buttons[1]),
            ("sprint110Btn", buttons[2]), ("jumpBtn", buttons[3]), ("poleBtn", buttons[4]), ("javelinBtn", buttons[5]), ("hammerBtn", buttons[6]));
    }

    /// <summary>
    /// No ScreensFrame: just a camera, a canvas with the loading label, and LoadingScene waiting
    /// 0.5 between scenes.
    /// </summary>
    [Scene("ZO-Loading")]
    static void LoadingScreen()
    {
        Build.Add<Camera>(Build.Obj("Main Camera", null, "MainCamera"));
        Label("Loading", Build.Obj("Canvas"), "ui.loading");
        Build.Add<LoadingScene>(Build.Obj("LoadingScene"), ("delayBetweenScenes", 0.5f));
    }
}
