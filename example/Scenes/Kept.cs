using B = Build;
using UnityEngine;

public static partial class Scenes
{
    // The objects the scripts keep across scenes (DontDestroyOnLoad in their Awake/OnEnable), built once at start.
    // LocaleLoader first: RewardManager's Awake reads it.
    public static void Kept()
    {
        // a new start of the program: the scripts' static state as a fresh process holds it
        B.Set(B.Add<LocaleLoader>(B.Obj("LocaleLoader")), "initialised", false);
        MainMenu.showNotificationsAlert = true;
        TrainingMaster.hasTrained = false;
        TrainingMaster.lastTrainingCompletation = 0;
        foreach (var n in new[] { "leftRunInputTime", "rightRunInputTime", "actionInputTime" })  // GameMaster's last taps (before this start's clock)
            typeof(GameMaster).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, -1f);

        var sound = B.Obj("SoundManager");
        AudioSource Music(string n) { var s = B.Sound(n, sound); s.loop = true; return s; }
        B.Add<SoundManager>(sound, ("menuMusic", Music("menuMusic")), ("characterMenuMusic", Music("characterMenuMusic")),
            ("gameMusic", Music("gameMusic")), ("standsMusic", Music("standsMusic")), ("winSFX", B.Sound("winSFX", sound)),
            ("buttonSFX", B.Sound("buttonSFX", sound)), ("buttonBackSFX", B.Sound("buttonBackSFX", sound)),
            ("buttonAcceptSFX", B.Sound("buttonAcceptSFX", sound)), ("cameraSFX", B.Sound("cameraSFX", sound)));

        // the release build's Play Games ids (the configurators ZO-Menu's AmandaConfigurator switches on find these kept)
        KeptLeaderboards(B.Obj("LeaderboardsConfigurator"), "");
        KeptAchievements(B.Obj("AchievementsConfigurator"), "");

        // the eight zombies in CharacterSelector's order (Otto ... Bones), each with its default stats
        var factory = B.Obj("PlayerFactory");
        float[,] stats = {          // speed, power, resistance, technical, selfesteem
            { 0.3f, 0.5f, 0.4f, 0.2f, 0.3f }, { 0.5f, 0.2f, 0.3f, 0.4f, 0.3f }, { 0.4f, 0.2f, 0.3f, 0.5f, 0.4f },
            { 0.2f, 0.6f, 0.4f, 0.1f, 0.2f }, { 0.4f, 0.1f, 0.3f, 0.3f, 0.6f }, { 0.3f, 0.3f, 0.5f, 0.3f, 0.2f },
            { 0.3f, 0.1f, 0.3f, 0.1f, 0.2f }, { 0.2f, 0.4f, 0.6f, 0.2f, 0.1f } };
        var zombies = new PlayerBehaviour[8];
        for (int i = 0; i < 8; i++)
        {
            var name = CharacterSelector.ConvertZombieImageOrderToZombieName(i);
            zombies[i] = B.Add<PlayerBehaviour>(B.Obj(name.ToString(), factory), ("speed", stats[i, 0]), ("power", stats[i, 1]),
                ("resistance", stats[i, 2]), ("technical", stats[i, 3]), ("selfesteem", stats[i, 4]), ("zombieName", name));
        }
        B.Add<PlayerFactory>(factory, ("defaultStatsZombie", zombies));

        B.Add<ScreenShootManager>(B.Obj("ScreenShootManager"));
        B.Add<RewardManager>(B.Obj("RewardManager"), ("enableRewards", true));
    }

    // A configurator's ids: one per discipline (and the general leaderboard), marked by build ("" release, "debug.", "ios.").
    static LeaderboardsConfigurator KeptLeaderboards(GameObject go, string build) =>
        B.Add<LeaderboardsConfigurator>(go, ("sprint100Key", build + "lb.sprint100"), ("sprint400Key", build + "lb.sprint400"),
            ("hurdling110Key", build + "lb.hurdling110"), ("hammerKey", build + "lb.hammer"), ("longJumpKey", build + "lb.longJump"),
            ("javelinKey", build + "lb.javelin"), ("poleVaultKey", build + "lb.poleVault"), ("generalKey", build + "lb.general"));

    static AchievementsConfigurator KeptAchievements(GameObject go, string build) =>
        B.Add<AchievementsConfigurator>(go, ("sprint100Key", build + "ach.sprint100"), ("sprint400Key", build + "ach.sprint400"),
            ("hurdling110Key", build + "ach.hurdling110"), ("hammerKey", build + "ach.hammer"), ("longJumpKey", build + "ach.longJump"),
            ("javelinKey", build + "ach.javelin"), ("poleVaultKey", build + "ach.poleVault"));
}
