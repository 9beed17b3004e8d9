/*
 * Drives the menu scenes through the `Game` host with typed commands ("click", "wait", "input",
 * "key", "show") and checks the logged `Lines`, the `SaveData.Instance` singleton and on-screen
 * bar scales. The `Chosen` helper writes a returning player's state into `SaveData` and restarts
 * in a given scene, so a test can move from a first-start case to a returning-player case inside
 * one `Game`. Each test opens its own `Game` in a `using` block, and state survives only through
 * what `SaveData` saves.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ZombieState.ZombieNames;

// The start and the menu screens: main menu, character selection, profile.
public class MenuTests
{
    // a player who chose Robb, wants notifications and has used the free training (with progress: trained half way),
    // then the game started again in scene
    static void Chosen(Game game, string scene, bool progress = false)
    {
        // All four fields go on the shared singleton before the notification flag is set, so the
        // save that the existing comment notes includes them and `game.Start` comes back with
        // them.
        var data = SaveData.Instance;
        data.CurrentZombiePlayer = Robb;
        data.FirstTrainingFreeEnable = false;
        if (progress) data.TrainingCompletation = 0.5f;
        data.WantNotifications = true; // saves
        game.Start(scene);
    }

    /// <summary>
    /// Reads a bar's fill as the horizontal scale of the named `Image`. A bar missing from the
    /// scene makes `Find` return null and the test throw rather than fail an assertion.
    /// </summary>
    static float Bar(string name) => GameObject.Find(name).GetComponent<Image>().rectTransform.localScale.x;

    [Fact]
    public void PlayWithNoCharacterChoosesOneFirstAndRemembersTheRace()
    {
        using var game = new Game("ZO-Menu");
        // With no zombie chosen yet, Play leads to the selector first, and the intended race scene
        // waits in `nextSceneToLoad`.
        game.Do("click MainMenu.PlayGameButtonClicked", "wait 0.1");
        Assert.Contains("scene ZO-CharacterSelector", game.Lines);
        Assert.Equal("ZO-100", SaveData.Instance.nextSceneToLoad);
    }

    [Fact]
    public void SaveDataKeepsProgressAcrossARestart()
    {
        using var game = new Game("ZO-Menu");
        SaveData.Instance.PlayerName = "Zed";
        SaveData.Instance.CurrentZombiePlayer = Kat;
        // Written after the game starts and then saved explicitly, so the restart below must read
        // these values back from the save rather than from memory.
        SaveData.Instance.GetDisciplineTimes(DisciplinesEnumerator.javelinThrow).bestTime = 55.5f;
        SaveData.Instance.Save();
        game.Start("ZO-Menu");
        // The technical stat comes back as 0.5 with Kat chosen, so the stats come back along with
        // the chosen zombie.
        Assert.Equal(("Zed", Kat, 0.5f), (SaveData.Instance.PlayerName, SaveData.Instance.CurrentZombiePlayer, SaveData.Instance.PlayerStats.technical));
        Assert.Equal(55.5f, SaveData.Instance.GetDisciplineTimes(DisciplinesEnumerator.javelinThrow).bestTime);
    }

    [Fact]
    public void LocaleGivesEnglishStringsAndTheKeyBackForAnUnknownOne()
    {
        using var game = new Game("ZO-Menu");
        // "show" logs each visible text as an indented "Name: text" line, which the `Contains`
        // checks here and below rely on.
        Assert.Contains("  PlayButton: Play", game.Do("show").Lines);
        Assert.Equal("Enter your name", LocaleLoader.GetString("ui.inputname"));
        // An unknown key comes back unchanged, both for an unknown leaf and for a whole unknown
        // branch.
        Assert.Equal("ui.nosuchkey", LocaleLoader.GetString("ui.nosuchkey"));
        Assert.Equal("nosuch.branch.key", LocaleLoader.GetString("nosuch.branch.key"));
    }

    [Fact]
    public void MainMenuAsksForNotificationsOnFirstStartOpensUrlsAndQuitsThroughTheAd()
    {
        using var game = new Game("ZO-Menu");
        game.Do("show", "click MainMenu.ActivateNotificationsButtonClicked", "click MainMenu.helpButtonPressed",
            "click MainMenu.OpenFacebookPageButtonClicked", "key Escape", "show", "click MainMenu.ExitApp");
        // The notification prompt appears only on the first start; the restart at the end checks
        // that it is gone.
        Assert.Contains("  NotificationText: Get a notice when your zombie can train again?", game.Lines);
        Assert.Contains("[android] com.rentevio.amanda.reward.RewardsManager.setShowNotification(<GooglePlayGamesActivity>, true)", game.Lines);
        Assert.Contains(game.Lines, l => l.StartsWith("[url] https://www.rentevio.com"));
        Assert.Contains(game.Lines, l => l.StartsWith("[url] https://www.facebook.com"));
        Assert.Contains("  ExitText: Leave the game?", game.Lines);
        // Confirming exit gives exactly this order as the last three lines: the interstitial ad,
        // the warning, then the quit.
        Assert.Equal(new[] { "[ads] ShowInterstitial()", "warning: Exit App!!", "[quit]" }, game.Lines.GetRange(game.Lines.Count - 3, 3));
        game.Start("ZO-Menu");
        Assert.DoesNotContain("  NotificationText: Get a notice when your zombie can train again?", game.Do("show").Lines);
    }

    [Fact]
    public void TrainerTrainsWhenFreeElseOpensTheProfilesTrainingWindow()
    {
        using var game = new Game("ZO-Menu");
        // On a first start the free training is still available, so the trainer button goes
        // straight to the training scene.
        game.Do("click MainMenu.TrainerButtonClicked", "wait 0.1");
        Assert.Contains("scene ZO-Training", game.Lines);
        Chosen(game, "ZO-Menu");
        // With the free training used up, the same button opens the training window in place, so
        // both its texts appear in the "show" output.
        game.Do("show", "click MainMenu.TrainerButtonClicked", "wait 0.1", "show");
        Assert.Contains("  TrainerText: Train your zombie", game.Lines);
        Assert.Contains("  TrainingTitle: Train your zombie", game.Lines);
    }

    [Fact]
    public void SelectorBrowsesTheZombiesAndSavesTheNamedPlayerThenGoesOn()
    {
        using var game = new Game("ZO-Menu");
        // Play leads to the selector as above, and one "next" moves from the default Robb to
        // Bones.
        game.Do("click MainMenu.PlayGameButtonClicked", "wait 0.1", "click CharacterSelector.buttonNextPressed", "show");
        Assert.Contains("  PlayerName: Bones", game.Lines);
        // Bones' resistance bar is scaled to 0.6.
        Assert.Equal(0.6f, Bar("resistanceBar"));
        // asked twice (a second tap on the name), one edit is saved once
        game.Do("click CharacterSelector.changeAvatarRequest", "click CharacterSelector.changeAvatarRequest", "input Zed the Magnificent", "wait 0.1");
        Assert.Single(game.Lines, l => l.StartsWith("Avatar changed to"));
        // The name is cut to its first ten characters: "Zed the Magnificent" becomes "Zed the Ma".
        Assert.Equal(("Zed the Ma", Bones), (SaveData.Instance.PlayerName, SaveData.Instance.CurrentZombiePlayer));
        // The race scene stored by Play becomes the loading scene's target, so the selector hands
        // on through ZO-Loading.
        Assert.Equal("ZO-100", SaveData.Instance.InBetweenScenesLoadScene);
        Assert.Contains("scene ZO-Loading", game.Lines);
    }

    [Theory]
    [InlineData("")]
    [InlineData("Enter your name")]
    public void AnEmptyNameOrThePromptGivesTheZombiesName(string typed)
    {
        // Starting in the selector directly leaves no race pending, so accepting a name leads to
        // the profile.
        using var game = new Game("ZO-CharacterSelector");
        game.Do("click CharacterSelector.changeAvatarRequest", "input " + typed, "wait 0.1");
        // Both an empty entry and the prompt text itself fall back to the zombie's name, here the
        // default Robb.
        Assert.Equal("Robb", SaveData.Instance.PlayerName);
        Assert.Contains("scene ZO-Profile", game.Lines);
    }

    [Fact]
    public void AnotherZombieIsAskedAboutOnlyAfterProgress()
    {
        using var game = new Game("ZO-Menu");
        Chosen(game, "ZO-CharacterSelector");
        // Without training progress, switching to another zombie is immediate and asks nothing.
        game.Do("click CharacterSelector.buttonNextPressed", "click CharacterSelector.changeAvatarRequest", "input Zed", "wait 0.1");
        Assert.Equal(Bones, SaveData.Instance.CurrentZombiePlayer);
        // The same switch with half the training done must ask first.
        Chosen(game, "ZO-CharacterSelector", progress: true);
        game.Do("click CharacterSelector.buttonNextPressed", "click CharacterSelector.changeAvatarRequest", "input Zed", "show",
            "click CharacterSelector.cancelAvatarChange");
        Assert.Contains(game.Lines, l => l.StartsWith("  AreYouSureText: A new zombie"));
        // Cancelling keeps both the zombie and its 0.5 progress.
        Assert.Equal((Robb, 0.5f), (SaveData.Instance.CurrentZombiePlayer, SaveData.Instance.TrainingCompletation));
        game.Do("input Zed", "click CharacterSelector.acceptAvatarChange", "wait 0.1");
        // Accepting the new zombie resets training progress to zero.
        Assert.Equal((Bones, 0f), (SaveData.Instance.CurrentZombiePlayer, SaveData.Instance.TrainingCompletation));
        Assert.Contains("scene ZO-Profile", game.Lines);
    }

    [Fact]
    public void ProfileShowsThePlayerAndOffersTrainingByVideo()
    {
        using var game = new Game("ZO-Menu");
        SaveData.Instance.PlayerName = "Zed";
        Chosen(game, "ZO-Menu", progress: true);
        // These two static fields make the profile draw the improvement since the last training.
        TrainingMaster.hasTrained = true; // back from a training that took it from 0.2 to 0.5
        TrainingMaster.lastTrainingCompletation = 0.2f;
        game.Do("click MainMenu.PlayerProfileButtonClicked", "wait 0.1", "show", "click ProfileViewer.OpenTrainingWindowPressed", "show");
        // Each bar goes from Robb's base toward 1: 0.3 + 0.2 × 0.7 = 0.44 and 0.3 + 0.5 × 0.7 =
        // 0.65.
        Assert.Equal((0.44f, 0.65f), (Bar("speedBar"), Bar("speedBarImprove"))); // Robb's 0.3, then 0.2 and 0.5 of the way to 1
        game.Do("click ProfileViewer.OpenAdPressed", "show", "click ProfileViewer.OpenMedalsButtonClicked", "wait 0.1");
        Assert.Contains("  PlayerName: Zed", game.Lines);
        // The country text reads "English" under the English locale.
        Assert.Contains("  Country: English", game.Lines);
        // the training window is shown only while open: the show after opening it, not those before and after the ad
        Assert.Single(game.Lines, l => l.StartsWith("  WaitText: Next training session in 01:59:"));
        Assert.Contains("  TrainingTitle: Train your zombie", game.Lines);
        // Asking for a training video when none can be shown gives this message rather than
        // starting training.
        Assert.Contains("  NoVideoText: No video available now. Try again later.", game.Lines);
        Assert.Contains("scene ZO-Medals", game.Lines);
    }
}
