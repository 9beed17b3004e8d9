using System.Collections.Generic;
using System.Linq;
using Xunit;

// Long jump (ZO-JumpNewArt) and pole vault (pole), played with typed commands.
public class JumpVaultTests
{
    // Wait out the countdown, tap A/D pairs, hold S (or the action button) for that long with more pairs, let go, show.
    static string[] Attempt(int pairs, float hold, int pairsHolding = 0, bool button = false)
    {
        var c = new List<string> { "wait 1.5" };
        for (int i = 0; i < pairs + pairsHolding; i++) c.AddRange(new[] { "key A", "key D" });
        // Index 1 + 2 * pairs falls after the first wait and the first pairs: with 50 pairs, at
        // 101, so the pairsHolding pairs are tapped while holding.
        if (hold > 0) c.Insert(1 + 2 * pairs, button ? "press ActionButtonScript" : "hold S");
        // Invariant culture so 0.1 is written "0.1", never "0,1".
        if (hold > 0) c.AddRange(new[] { "wait " + hold.ToString(System.Globalization.CultureInfo.InvariantCulture), button ? "release ActionButtonScript" : "up S" });
        // Two snapshots: one just after the attempt, one five seconds on.
        c.AddRange(new[] { "wait 1.5", "show", "wait 5", "show" });
        return c.ToArray();
    }

    static Game Start(string scene) => new Game(scene).Do("click GameMaster.OnPreGameStartGameButtonPressed");

    [Fact]
    public void LongJumpMarkIsMeasuredFromTheBoard()
    {
        using var game = Start("ZO-JumpNewArt");
        game.Do(Attempt(50, 0.1f, 10, button: true));
        var mark = game.Lines.Last(l => l.StartsWith("  Mark: "));
        // Substring(8) skips the two spaces and "Mark: ".
        Assert.Contains("  DistanceBoard value: " + mark.Substring(8), game.Lines);
        // TrimEnd drops the unit: "4.52m" gives 4.52.
        Assert.True(float.Parse(mark.Substring(8).TrimEnd('m'), System.Globalization.CultureInfo.InvariantCulture) > 4);
        Assert.Contains("  Attempts: 1/5", game.Lines);
        Assert.DoesNotContain(game.Lines, l => l.StartsWith("  Trainer: Foul"));
    }

    [Fact]
    public void LongJumpPastTheBoardIsAFault()
    {
        using var game = Start("ZO-JumpNewArt");
        // With no hold the run never jumps, so sixty pairs carry the zombie over the board.
        game.Do(Attempt(60, 0));
        Assert.Contains("  Trainer: Foul! You stepped over the line.", game.Lines);
        Assert.Contains("  Mark: 0.00m", game.Lines);
    }

    // One jump, then four attempts nobody runs (a fault each): the fifth ends the match, the podium is saved.
    [Fact]
    public void LongJumpFiveAttemptsEndAtTheAwardsWithThePodiumSaved()
    {
        using var game = Start("ZO-JumpNewArt");
        game.Do(Attempt(50, 0.1f, 10));
        // An attempt with no input ends on its own; eleven seconds cover it.
        for (int i = 0; i < 4; i++) game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 11");
        game.Do("show");
        Assert.Contains("  Attempts: 5/5", game.Lines);
        game.Do("click GameMaster.OnPostgameEndGameButtonPressed", "wait 0.1");
        Assert.Contains("scene ZO-Awards", game.Lines);
        var save = SaveData.Instance;
        // The three podium places hold three different zombies.
        Assert.Equal(3, new[] { save.LastRoundFirstPlace, save.LastRoundSecondPlace, save.LastRoundThirdPlace }.Distinct().Count());
        Assert.True(save.GetDisciplineTimes(GameMaster.GameMode.longJump).roundCount > 0);
    }

    [Fact]
    public void LongJumpPauseStopsTheRunAndCancelLeaves()
    {
        using var game = Start("ZO-JumpNewArt");
        game.Do("wait 1.5", "key A", "key D", "key Escape", "wait 1", "show");
        // The pause leaves the attempt count unchanged.
        Assert.Contains("  Attempts: 1/5", game.Lines);
        Assert.Equal(GameFlowManager.FlowStatus.Paused, GameFlowManager.CurrentFlowStatus);
        // Playing again only after the wait that follows the second Escape.
        game.Do("key Escape", "wait 3.5");
        Assert.Equal(GameFlowManager.FlowStatus.Playing, GameFlowManager.CurrentFlowStatus);
        game.Do("click GameMaster.CancelEvent", "wait 0.1");
        Assert.Contains("scene ZO-DisciplineSelector", game.Lines);
    }

    // Cleared: the mark is the height, the table marks it; skipping the next height brings the one after.
    // After an attempt at the seventh height (5.60 m) the vault takes the hard power curve.
    [Fact]
    public void PoleVaultClearedHeightIsTheMarkAndSkipGoesOn()
    {
        using var game = Start("pole");
        game.Do(Attempt(42, 1));
        Assert.Contains("  Trainer: You cleared the bar!", game.Lines);
        Assert.Contains("  Mark: 3.00m", game.Lines);
        // "O" marks a cleared height.
        Assert.Contains("  Height1: 3.00m O", game.Lines);
        game.Do("click SkipRound.Skip");
        game.Do(Attempt(42, 1));
        Assert.Contains("  HeightBoard value: 4.00m", game.Lines);
        // "-" marks a skipped height; the skip of 3.50 m brought the attempt at 4.00 m.
        Assert.Contains("  Height2: 3.50m -", game.Lines);
        game.Do("click SkipRound.Skip");
        game.Do(Attempt(42, 0.8f));
        game.Do("click SkipRound.Skip");
        game.Do(Attempt(42, 0.8f));
        Assert.Contains("  HeightBoard value: 5.60m", game.Lines);
        game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 0.5");
        var vault = UnityEngine.Object.FindObjectOfType<ZombieVault>();
        // Same checks the reference: the vault must use the hard curve object itself.
        Assert.Same(vault.vaultPowerCurveHard, vault.actualCurve);
    }

    // A weak vault and a false start each fail the height.
    [Fact]
    public void PoleVaultWeakVaultKnocksTheBar()
    {
        using var game = Start("pole");
        // Half a second of hold is too weak to clear 3.00 m.
        game.Do(Attempt(42, 0.5f));
        Assert.Contains("  Trainer: You knocked the bar down!", game.Lines);
        Assert.Contains("  Height1: 3.00m X", game.Lines);
        Assert.Contains("  Mark: 0.00m", game.Lines);
        // a false start is a failed attempt too, however good the vault: the same height again
        game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 0.3", "key A");
        game.Do(Attempt(42, 1));
        Assert.Contains("  Height1: 3.00m XX", game.Lines);
        game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 0.5", "show");
        // Two failures still leave the bar at 3.00 m.
        Assert.Equal("  HeightBoard value: 3.00m", game.Lines.Last(l => l.StartsWith("  HeightBoard value: ")));
    }

    // Three faults at a height (here: standing still) end the event; the place goes to the awards.
    [Fact]
    public void PoleVaultThreeFaultsEndTheEvent()
    {
        using var game = Start("pole");
        // Standing still through the attempt is a fault.
        game.Do("wait 11");
        for (int i = 0; i < 2; i++) game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 11");
        game.Do("show", "click GameMaster.OnPostgameEndGameButtonPressed", "wait 0.1");
        Assert.Contains("  Height1: 3.00m XXX", game.Lines);
        Assert.Contains("  Trainer: No medal. Train your zombie and try again!", game.Lines);
        Assert.Contains("scene ZO-Awards", game.Lines);
        // Place 3 is the first without a medal.
        Assert.Equal(3, SaveData.Instance.PlayerPlace);
    }
}
