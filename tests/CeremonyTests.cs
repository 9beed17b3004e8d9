/*
 * Each test drives a Game through host commands ("click", "wait", "key", "input", "show") and then
 * checks the lines the engine printed, the values in SaveData.Instance and Engine.SceneName. Round
 * and ToAwards return the same Game, so a test can chain further Do calls onto them. Several tests
 * write SaveData fields directly instead of playing a round, then act from there. Game.Start
 * launches again on the same data folder and clears Lines, so any assertion after it sees only the
 * new launch's output, while saved progress carries over.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The awards ceremony, training, sharing, leaderboards, the reward timer and saved progress, played through the host.
public class CeremonyTests
{
    /// <summary>
    /// Every call the game makes into the Android bridge is printed with this prefix, followed by
    /// the class and method, so expected lines are built by appending to it.
    /// </summary>
    const string Android = "[android] com.rentevio.amanda.";
    /// <summary>
    /// This is how the host prints the activity argument that bridge calls receive.
    /// </summary>
    const string Activity = "<GooglePlayGamesActivity>";

    // One round of the 100 m: the start button, the countdown, alternate A/D taps, the rivals' finish.
    static Game Round(Game game)
    {
        // The 5.5 second wait lets the countdown run out before the first tap.
        game.Do("click GameMaster.OnPreGameStartGameButtonPressed", "wait 5.5");
        // 200 pairs give 400 alternating taps.
        for (int i = 0; i < 200; i++) game.Do("key A", "key D");
        // The 25 seconds let the rivals finish, so the round ends and its time is saved before the
        // caller's next step.
        return game.Do("wait 25");
    }

    // Where a finished 100 m leaves the player: the podium and place saved, then the event's "to the awards" button.
    static Game ToAwards(Game game, int place)
    {
        // The podium is written straight into the save, so the awards scene can be reached without
        // running a round. Places count from zero, so 0 shows gold and 1 shows silver.
        var save = SaveData.Instance;
        save.PlayerPlace = place;
        save.LastRoundFirstPlace = ZombieState.ZombieNames.Kat;
        save.LastRoundSecondPlace = ZombieState.ZombieNames.Robb;
        save.LastRoundThirdPlace = ZombieState.ZombieNames.Otto;
        // Half a second lets the awards scene load before the next command.
        return game.Do("click GameMaster.GoToAwardsScene", "wait 0.5");
    }

    /// <summary>
    /// Best is read again on each use, so after Round it returns the time that round saved.
    /// </summary>
    static float Best => SaveData.Instance.GetDisciplineTimes(GameMaster.GameMode.sprint100).bestTime;

    [Fact]
    public void AwardsShowPodiumMedalDisciplineAndWinSoundThenContinueGoesOnThroughLoading()
    {
        using var game = new Game("ZO-100");
        ToAwards(game, 1).Do("show");
        foreach (var line in new[] { "  First Kat: Kat", "  Second Robb: Robb", "  Third Otto: Otto", "  Medal: silver",
            "  Discipline sprint100: 100 m sprint", "  Again sprint100 label: Play again" })
            Assert.Contains(line, game.Lines);
        // Exactly one "First" line means the podium is printed once.
        Assert.Single(game.Lines, l => l.StartsWith("  First "));
        Assert.True(SoundManager.Instance.winSFX.isPlaying);
        // Continue passes through ZO-Loading and reaches the discipline selector within one
        // second.
        game.Do("click AwardsSceneManager.ContinueGameButtonClicked", "wait 1");
        Assert.Contains("scene ZO-Loading", game.Lines);
        Assert.Equal("ZO-DisciplineSelector", Engine.SceneName);
    }

    [Fact]
    public void GoldAsksForARatingOnceOnTheWayOut()
    {
        using var game = new Game("ZO-100");
        // Later closes the pop-up without rating, so HasRated stays false.
        ToAwards(game, 0).Do("click AwardsSceneManager.ContinueGameButtonClicked", "show", "click PopUpRateManager.LaterButtonPressed", "wait 1");
        Assert.Contains("  RateMessage: Enjoying Zombie Olympics? Rate us!", game.Lines);
        Assert.Equal("ZO-DisciplineSelector", Engine.SceneName);
        Assert.False(SaveData.Instance.HasRated);
    }

    [Fact]
    public void RatingFromTheRestartButtonThenLoadsTheEventAgain()
    {
        using var game = new Game("ZO-100");
        // With gold, the restart button also shows the rate pop-up; once it is answered, ZO-100
        // loads again.
        ToAwards(game, 0).Do("click AwardsSceneManager.restartLastLevel", "show");
        Assert.Contains("  RateMessage: Enjoying Zombie Olympics? Rate us!", game.Lines);
        game.Do("click PopUpRateManager.RateButtonPressed", "wait 1");
        Assert.Contains(Android + "share.Utils.RateApp(" + Activity + ")", game.Lines);
        Assert.True(SaveData.Instance.HasRated);
        Assert.Equal("ZO-100", Engine.SceneName);
    }

    [Fact]
    public void AwardsShareWithoutWritePermissionSharesTheTextAlone()
    {
        using var game = new Game("ZO-100");
        // This game starts directly in ZO-100 and never passes the menu's first start, so no
        // screenshot is written and only text is shared.
        ToAwards(game, 0).Do("click AwardsSceneManager.shareButtonPressed", "wait 0.5", "show");
        Assert.Contains(Android + "share.SimpleShare.SimpleShareTextNative(\"Zombie Olympics\", \"I won the gold medal in the 100 m sprint at Zombie Olympics!\", " + Activity + ")", game.Lines);
        Assert.DoesNotContain(game.Lines, l => l.Contains("SimpleShareDataImageNative"));
        Assert.False(File.Exists(Path.Combine(game.Data, "screenshot.jpg")));
        // The Continue label is still printed, so the share leaves the awards screen in place.
        Assert.Contains("  Continue label: Continue", game.Lines);
    }

    [Fact]
    public void AFirstMarkIsSharedWithItsScreenshotWhenWritingIsAllowed()
    {
        using var game = new Game("ZO-Menu");   // the first start asks for the write permission
        game.Start("ZO-100");
        Round(game);
        // A first mark writes a screenshot into the data folder, and the test only requires that
        // it is not empty.
        string shot = Path.Combine(game.Data, "screenshot.jpg");
        Assert.True(new FileInfo(shot).Length > 0);
        game.Do("click SharePanelMaster.shareButtonPressed");
        // "0.##" drops trailing zeros, so 11.5 prints as "11.5" and 12 prints as "12".
        Assert.Contains(Android + "share.SimpleShare.SimpleShareDataImageNative(\"" + shot + "\", \"My first mark!\", \"My first mark in the 100 m sprint at Zombie Olympics: "
            + string.Format("{0:0.##}", Best) + " s!\", " + Activity + ")", game.Lines);
    }

    [Fact]
    public void ANewBestIsSubmittedAndTheAwardsLeaderboardButtonOpensItsBoard()
    {
        using var game = new Game("ZO-100");
        Round(game);
        // The score is whole milliseconds, so 11.5 s is submitted as 11500.
        Assert.Contains(Android + "gps.GooglePlayGames.SubmitScoreToLeaderboard(" + (int)(Best * 1000) + ", \"lb.sprint100\")", game.Lines);
        ToAwards(game, 1).Do("click LeaderboardsButtonController.buttonPressedInAwards", "wait 1");
        Assert.Contains(Android + "gps.GooglePlayGames.DisplayLeaderboard(\"lb.sprint100\")", game.Lines);
        Assert.Contains(Android + "gps.GooglePlayGames.SubmitScoreToLeaderboard(0, \"lb.general\")", game.Lines);
    }

    [Fact]
    public void ScoresAreClampedToTheBoardsLimitsAndBeatingTheOlympicRecordUnlocksItsAchievement()
    {
        using var game = new Game("ZO-100");
        SaveData.Instance.addTime(5f);   // what the fixture adds at a round's end: faster than the board allows
        // 5 s is faster than the board accepts, so it is sent as 6000, that is 6 s.
        Assert.Contains(Android + "gps.GooglePlayGames.SubmitScoreToLeaderboard(6000, \"lb.sprint100\")", game.Lines);
        Assert.Contains(Android + "gps.GooglePlayGames.UnlockAchievement(\"ach.sprint100\")", game.Lines);
        // A javelin best of 20 s is over the board's top and goes out as 16000.
        SaveData.Instance.GetDisciplineTimes(GameMaster.GameMode.javelinThrow).bestTime = 20f;
        ToAwards(game, 2).Do("click LeaderboardsButtonController.openAllLeaderboards", "wait 1");
        Assert.Contains(Android + "gps.GooglePlayGames.SubmitScoreToLeaderboard(16000, \"lb.javelin\")", game.Lines);
        Assert.Contains(Android + "gps.GooglePlayGames.DisplayAllLeaderboards()", game.Lines);
    }

    [Fact]
    public void AlternateTapsFillTheTrainingBarAndPaceThenTheProfileShowsTheGain()
    {
        using var game = new Game("ZO-Menu");
        SaveData.Instance.HasFingerTapped = true;   // not the first training: no tap help
        // Saving first and then starting again makes the menu load the flag from disk.
        SaveData.Instance.Save();
        game.Start("ZO-Menu");
        game.Do("click MainMenu.TrainerButtonClicked", "wait 0.5", "show", "click TrainingMaster.onTapTrainer", "wait 0.1");
        Assert.Contains("  TapToBegin: Tap to begin", game.Lines);
        var master = Object.FindObjectOfType<TrainingMaster>();
        // 30 pairs give 60 alternating taps, enough to push both the gauge and the animation pace
        // above half.
        for (int i = 0; i < 30; i++) game.Do("key A", "key D");
        Assert.True(master.hudStamina.gaugeValue > 0.5f);
        Assert.True(master.animator.GetTimeScale() > 0.5f);
        Assert.Contains(master.stepsSimulator.steps.audioPlayers, a => a.isPlaying);
        game.Do("wait 10", "show");
        Assert.Contains("  Done: Training complete! Your zombie is fitter.", game.Lines);
        // The last argument compares to two decimal places.
        Assert.Equal(1f / 15, SaveData.Instance.TrainingCompletation, 2);   // a full bar: one session of the fifteen the goal takes
        Assert.True(SaveData.Instance.TrainingPenalization > 0.9f);
        game.Do("click TrainingMaster.AcceptTrainingAndExit", "wait 0.5");
        var profile = Object.FindObjectOfType<ProfileViewer>();
        Assert.True(profile.powerBarImprove.gameObject.activeSelf);
        Assert.True(profile.powerBarImprove.rectTransform.localScale.x > profile.powerBar.rectTransform.localScale.x);
    }

    // on a device nine hours ahead of UTC: the timer counts in UTC, as the reward library does
    [Fact]
    public void AfterTheFreeFirstTrainingTheTrainerButtonLeadsToTheCountdownEvenAfterARestart()
    {
        // Setting TZ and clearing the cached zone data makes TimeZoneInfo.Local read the new zone.
        // The finally block restores the previous value even when the test fails.
        string zone = System.Environment.GetEnvironmentVariable("TZ");
        System.Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
        System.TimeZoneInfo.ClearCachedData();
        try { CountdownAfterTheFreeFirstTraining(); }
        finally { System.Environment.SetEnvironmentVariable("TZ", zone); System.TimeZoneInfo.ClearCachedData(); }
    }

    static void CountdownAfterTheFreeFirstTraining()
    {
        // This checks that the zone change took effect, so a failure here points at the zone and
        // not at the timer.
        Assert.Equal(9, System.TimeZoneInfo.Local.BaseUtcOffset.TotalHours);
        using var game = new Game("ZO-Menu");
        // The reward library must be initialised at launch with these trailing arguments.
        Assert.Contains(game.Lines, l => l.StartsWith(Android + "reward.RewardsManager.init(") && l.Contains(", 2, 2, 1, 7, 0)"));
        SaveData.Instance.CurrentZombiePlayer = ZombieState.ZombieNames.Robb;
        // The first training is free; waiting 11 seconds lets it finish, which resets the reward
        // timer.
        game.Do("click MainMenu.TrainerButtonClicked", "wait 0.5", "click TrainingMaster.onTapTrainer", "show", "wait 11");
        Assert.Contains("  FingersHelp: Tap left, then right!", game.Lines);   // the tap help for a new player
        Assert.Contains(Android + "reward.RewardsManager.ResetReward(" + Activity + ", true)", game.Lines);
        // Starting again on the same folder shows that the countdown survives a restart.
        game.Start("ZO-Menu");
        game.Do("click MainMenu.ActivateNotificationsButtonClicked", "click MainMenu.TrainerButtonClicked", "wait 0.5", "show", "click ProfileViewer.OpenAdPressed", "show");
        Assert.Contains(Android + "reward.RewardsManager.setShowNotification(" + Activity + ", true)", game.Lines);
        Assert.Equal("ZO-Profile", Engine.SceneName);
        // "01:59:" means the countdown began about two hours out and only seconds have passed,
        // even with the clock nine hours ahead of UTC.
        Assert.Contains(game.Lines, l => l.StartsWith("  Timer: 01:59:"));
        Assert.Contains("[ads] ShowVideoRewarded()", game.Lines);
        Assert.Contains(game.Lines, l => l.StartsWith("  NoVideoText: "));
    }

    [Fact]
    public void ProgressComesBackAfterTheGameIsStartedAgain()
    {
        using var game = new Game("ZO-Menu");
        game.Do("click MainMenu.PlayerProfileButtonClicked", "wait 0.5", "click CharacterSelector.changeAvatarRequest", "input Zed", "wait 1",   // a new player names Robb
            "click ProfileViewer.OpenTrainingWindowPressed", "wait 0.5", "click TrainingMaster.onTapTrainer", "key A", "key D", "wait 11");
        game.Start("ZO-Settings");
        game.Do("click SettingsGameMaster.SwitchMusicButtonClicked");
        var save = SaveData.Instance;
        var zombie = save.CurrentZombiePlayer;
        // These values are set as a won 100 m would leave them and then saved, so the next Start
        // reads them from disk.
        save.PlayerStats.gameStats.allDisciplines[0].goldMedals = 1;   // as a won 100 m leaves them
        save.GetDisciplineTimes(GameMaster.GameMode.sprint100).bestTime = 11.5f;
        save.Save();
        game.Start("ZO-Profile");
        game.Do("show");
        Assert.Contains("  PlayerName: Zed", game.Lines);
        // Instance is fetched again because the restart may have loaded a new save object.
        save = SaveData.Instance;
        Assert.True(save.HasSelectedCharacter && save.CurrentZombiePlayer == zombie);
        Assert.Equal(1, save.PlayerStats.gameStats.allDisciplines[0].goldMedals);
        Assert.Equal(11.5f, save.GetDisciplineTimes(GameMaster.GameMode.sprint100).bestTime);
        Assert.True(save.TrainingCompletation > 0 && !save.FirstTrainingFreeEnable && save.HasFingerTapped);
        // The music switch pressed in settings set the volume to zero, and that value was saved.
        Assert.Equal(0f, save.MusicVolume);
    }
}
