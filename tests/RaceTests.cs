/*
 * Plays the running events through the `Game` host: `Round` presses start, waits out the
 * countdown, taps A and D in pairs and waits for the rivals to finish. The tests then read the
 * results rows, `GameMaster`'s race state, the flow status and the dialog text. The step between
 * rounds depends on whether the human won: a win leads to the semifinal and the final, while a
 * lost heat leads to a last chance that either reaches the final or eliminates the player. Other
 * tests check false starts, knocked hurdles and jumping.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The running events played through the host: a round of taps, the false start, a knocked hurdle, the bracket.
public class RaceTests
{
    // One round: the start button, the countdown, `pairs` alternating A/D taps (`gap` s between pairs), the others' finish.
    static Game Round(Game game, int pairs, float gap = 0, float after = 25)
    {
        // The 5.5 s wait covers the countdown, so the taps that follow fall after the gun.
        game.Do("click GameMaster.OnPreGameStartGameButtonPressed", "wait 5.5");
        // Formatting with the invariant culture keeps "wait 0.3" written with a period under any
        // system locale, so the host can read the value.
        for (int i = 0; i < pairs; i++) game.Do("key A", "key D", FormattableString.Invariant($"wait {gap}"));
        return game.Do(FormattableString.Invariant($"wait {after}"));
    }

    static ZombieState Human => GameMaster.instance.GetHumanPlayer();
    /// <summary>
    /// Reads the flow step; it is -1 after elimination.
    /// </summary>
    static int Flow => GameMaster.GetRaceMaster.getCurrentRound();   // 0 heats, 1 last chance, 2 semifinal, 3 final
    static string Dialog => GameFlowManager.instance.fixture.dialog.dialog.text;

    [Theory]
    [InlineData("ZO-100", 230)]
    [InlineData("ZO-110", 250)]
    [InlineData("ZO-400", 1000)]
    public void RoundOfAlternateTapsShowsTheResultsThenTheNextRound(string scene, int pairs)
    {
        using var game = new Game(scene);
        Round(game, pairs);
        var rows = UnityEngine.Object.FindObjectsOfType<UIzombie>().OrderBy(r => r.gameObject.name).ToArray();
        // Clock texts are parsed with the invariant culture for the same reason as the commands
        // above.
        var times = rows.Select(r => float.Parse(r.clock.text, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        // Four rows with distinct names: the human and the rivals each appear once.
        Assert.Equal(4, rows.Select(r => r.name.text).Distinct().Count());
        // Rows ordered by object name must show times in ascending order, with every time above 5
        // s.
        Assert.True(times[0] > 5 && times.SequenceEqual(times.OrderBy(t => t)));
        // The human's end position indexes these rows, so the row objects are named in finishing
        // order.
        Assert.Equal(SaveData.Instance.PlayerName, rows[Human.getEndPosition()].name.text);
        bool won = Human.wonRace;
        game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 1");
        // A win goes straight to the semifinal (2), while a loss leads to the last chance (1).
        Assert.Equal(won ? 2 : 1, Flow);
        // The `currentRound` counter reads 1 after the first round, whatever flow step comes next.
        Assert.Equal(1, GameMaster.GetRaceMaster.currentRound);
    }

    [Fact]
    public void TapBeforeTheGunIsAFalseStartAndTheThirdEndsTheEvent()
    {
        using var game = new Game("ZO-100");
        // A tap 2 s into the countdown falls before the gun and counts as the first fault.
        game.Do("click GameMaster.OnPreGameStartGameButtonPressed", "wait 2", "key A", "wait 1");
        Assert.Equal(LocaleLoader.GetString("fail"), Dialog);
        Assert.Equal(1, GameMaster.GetRaceMaster.faultCount);
        game.Do("wait 2.5");
        // After the fault dialog the countdown starts again instead of the race going on.
        Assert.Equal(GameMaster.GameState.Countdown, GameMaster.CurrentGameState);
        // Two more early taps in the restarted countdowns make three faults, which return the
        // event to PreGame and reset the fault count to zero.
        game.Do("key D", "wait 4", "wait 1", "key A", "wait 4");
        Assert.Equal(GameFlowManager.FlowStatus.PreGame, GameFlowManager.CurrentFlowStatus);
        Assert.Equal(0, GameMaster.GetRaceMaster.faultCount);
    }

    [Fact]
    public void RunningIntoAHurdleKnocksItDownAndSlowsTheRunnerWhileRivalsJump()
    {
        using var game = new Game("ZO-110");
        game.Do("click GameMaster.OnPreGameStartGameButtonPressed", "wait 5.5");
        var hurdles = UnityEngine.Object.FindObjectsOfType<Hurdle>();
        // The hurdle in lane 0 at position 0 is the human's first hurdle.
        var first = hurdles.Single(h => h.senda == 0 && h.poss == 0);
        float before = 0;
        // Tapping stops once that hurdle falls, or after 200 pairs, and `before` holds the speed
        // taken just before the pair that knocked it.
        for (int i = 0; i < 200 && !first.down; i++) { before = Human.runningBehaviour.currentRunSpeed; game.Do("key A", "key D"); }
        // Knocking the hurdle cuts speed below three quarters of that speed.
        Assert.True(Human.runningBehaviour.currentRunSpeed < 0.75f * before);
        Assert.True(first.GetComponent<Animator>().GetBool("Down"));
        for (int i = 0; i < 60; i++) game.Do("key A", "key D");
        // At least one of the first two hurdles in another lane is still standing, so the rivals
        // jumped them.
        Assert.Contains(hurdles, h => h.senda > 0 && h.poss < 2 && !h.down);
    }

    // The jump key jumps in whatever frame it falls, with or without a physics step (55 frames apart: every offset).
    [Fact]
    public void TheJumpKeyJumpsInAnyFrame()
    {
        using var game = new Game("ZO-110");
        game.Do("click GameMaster.OnPreGameStartGameButtonPressed", "wait 5.5");
        for (int i = 0; i < 6; i++)
        {
            game.Do("key S");
            Assert.True(Human.jumpingBehaviour.jumping);
            // Each loop moves the next S press to a different frame offset from the physics steps,
            // as the comment above describes.
            game.Do("wait 0.0167");
            for (int j = 0; j < 13; j++) game.Do("key A", "key D");
        }
    }

    [Fact]
    public void WinningGoesThroughTheSemifinalToTheFinalAndTheAwards()
    {
        using var game = new Game("ZO-100");
        Round(game, 230);
        Assert.Equal(2, Flow);
        // Each "continue" returns the game, so the next `Round` chains onto it.
        Round(game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 1"), 230);
        Assert.Equal(3, Flow);
        Round(game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 1"), 230);
        var stopwatch = GameMaster.GetRaceMaster.stopwatch;
        // The stopwatch holds the runners in finishing order, so the human's index is its final
        // place, counted from zero.
        int place = stopwatch.IndexOf(Human);
        var save = SaveData.Instance;
        Assert.Equal(place, save.PlayerPlace);
        Assert.Equal(new[] { stopwatch[0].currentName, stopwatch[1].currentName, stopwatch[2].currentName },
            new[] { save.LastRoundFirstPlace, save.LastRoundSecondPlace, save.LastRoundThirdPlace });
        // A place in the top three (0 to 2) adds exactly one medal to the first discipline.
        Assert.Equal(place < 3 ? 1 : 0, save.PlayerStats.gameStats.allDisciplines[0].totalMedals());
        // The saved best time is the fastest of the human's round times across the three rounds.
        Assert.Equal(Human.roundTimes.Min(), save.GetDisciplineTimes(GameMaster.GameMode.sprint100).bestTime);
        game.Do("click GameMaster.OnPostgameEndGameButtonPressed", "wait 1");
        Assert.Contains("scene ZO-Awards", game.Output);
    }

    [Fact]
    public void LosingTheHeatGivesALastChanceThatLeadsToTheFinal()
    {
        using var game = new Game("ZO-100");
        // 100 pairs with 0.3 s between them are too slow to win the heat.
        Round(game, 100, 0.3f);
        Assert.Equal(1, Flow);
        Assert.Equal(LocaleLoader.GetString("ui.sprint100.match_lastchance"), Dialog);
        Round(game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 1"), 230);
        Assert.Equal(3, Flow);
    }

    [Fact]
    public void LosingTheLastChanceEliminatesThePlayer()
    {
        using var game = new Game("ZO-100");
        Round(game, 100, 0.3f);
        Round(game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 1"), 100, 0.3f);
        // Losing the last chance sets the flow to -1, ends the event in PostGame and offers a
        // retry.
        Assert.Equal(-1, Flow);
        Assert.Equal(GameFlowManager.FlowStatus.PostGame, GameFlowManager.CurrentFlowStatus);
        Assert.True(GameFlowManager.instance.fixture.tryagainButton.activeSelf);
        game.Do("click GameMaster.OnPostgameExitGameButtonPressed", "wait 1");
        Assert.Contains("scene ZO-DisciplineSelector", game.Output);
    }
}
