/*
 * Checks the medals table, the settings switches, the discipline selector and the loading scene
 * through the `Game` host. Values that a scene reads at start are written to `SaveData`, saved,
 * and followed by `game.Start`, so the scene loads them fresh. Switch changes are checked across a
 * restart to prove that they persist.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Medals, settings, discipline selection and the loading scene.
public class ScreensTests
{
    [Fact]
    public void MedalsTableShowsMedalsAndPointsPerDiscipline()
    {
        using var game = new Game("ZO-Medals");
        // This edits the saved stats after the scene has already drawn them, so the restart below
        // is needed for the table to show them.
        var medals = SaveData.Instance.PlayerStats.gameStats.allDisciplines;
        medals[0].goldMedals = 2;
        medals[0].silverMedals = 1;
        medals[3].bronzeMedals = 1;
        SaveData.Instance.Save();
        game.Start("ZO-Medals");
        game.Do("show", "key Escape");
        // A zero count or zero points shows as "-". The total of 9 is sprint100's 8 plus
        // longjump's 1.
        foreach (var line in new[] { "sprint100 gold: 2", "sprint100 silver: 1", "sprint100 bronze: -", "sprint100 points: 8",
            "longjump bronze: 1", "longjump points: 1", "hammerthrow points: -", "Total points: 9", "sprint100: 100 m sprint" })
            Assert.Contains("  " + line, game.Lines);
        // Escape leaves the medals table for the profile.
        Assert.Contains("scene ZO-Profile", game.Lines);
    }

    [Fact]
    public void SettingsSwitchesAreKeptAcrossStarts()
    {
        using var game = new Game("ZO-Settings");
        game.Do("show", "click SettingsGameMaster.SwitchMusicButtonClicked", "click SettingsGameMaster.SwitchSoundButtonClicked",
            "click SettingsGameMaster.SwitchNotificationButtonClicked");
        // These texts come from the "show" before any switch was pressed: music on and
        // notifications off to begin with.
        Assert.Contains("  Music: Music ON", game.Lines);
        Assert.Contains("  Notifications: Notifications OFF", game.Lines);
        // Switching notifications on passes true to the native notification call.
        Assert.Contains(game.Lines, l => l.Contains("RewardsManager.setShowNotification(") && l.EndsWith("true)"));
        game.Start("ZO-Settings");
        game.Do("show", "click SettingsGameMaster.OpenRatePageButtonClicked", "click SettingsGameMaster.OpenSupportPageButtonClicked",
            "click SettingsGameMaster.ExitButtonClicked", "wait 0.1");
        // After the restart each switched setting reads the opposite way, so all three switches
        // were saved.
        foreach (var line in new[] { "  Music: Music OFF", "  Sound: Sound OFF", "  Notifications: Notifications ON",
            "[url] play.google.com", "scene ZO-Menu" })
            Assert.Contains(line, game.Lines);
        Assert.Contains(game.Lines, l => l.StartsWith("[android] com.rentevio.amanda.share.Utils.RateApp("));
    }

    [Fact]
    public void MusicSwitchedBackOnGetsItsVolumeBack()
    {
        using var game = new Game("ZO-Settings");
        SaveData.Instance.MusicVolume = 0.3f;
        SaveData.Instance.Save();
        game.Start("ZO-Settings");
        game.Do("click SettingsGameMaster.SwitchMusicButtonClicked");
        // Switching music off silences the menu track but leaves the saved volume alone.
        Assert.Equal(0f, SoundManager.Instance.menuMusic.volume);
        game.Do("click SettingsGameMaster.SwitchMusicButtonClicked");
        // Switching music back on restores the saved 0.3.
        Assert.Equal(0.3f, SoundManager.Instance.menuMusic.volume);
        Assert.Equal(0.3f, SaveData.Instance.MusicVolume);
    }

    [Fact]
    public void DisciplineButtonGoesThroughLoadingToItsScene()
    {
        using var game = new Game("ZO-DisciplineSelector");
        game.Do("click DisciplineSelector.loadPoleVaultDiscipline", "wait 0.1");
        // The discipline button stores its scene name as the loading target and goes through the
        // loading scene first.
        Assert.Equal("pole", SaveData.Instance.InBetweenScenesLoadScene);
        Assert.Equal("ZO-Loading", Engine.SceneName);
        game.Do("wait 0.5");
        // Half a second later the loading scene has opened the stored target, which is the last
        // scene line logged.
        Assert.Equal("scene pole", game.Lines.FindLast(l => l.StartsWith("scene ")));
    }

    [Fact]
    public void SelectorCentresOnTheLastDiscipline()
    {
        using var game = new Game("ZO-DisciplineSelector");
        // On a first visit the scroll starts fully at the left.
        Assert.Equal(0f, Object.FindObjectOfType<ScrollRect>().horizontalNormalizedPosition);
        game.Do("click DisciplineSelector.loadJavalineDiscipline", "wait 0.1");
        Engine.LoadScene("ZO-DisciplineSelector"); // back from the event
        game.Do("wait 0.1");
        // After coming back from an event, the scroll position is compared to four decimal places.
        Assert.Equal(1500f / 1800f, Object.FindObjectOfType<ScrollRect>().horizontalNormalizedPosition, 4);
    }
}
