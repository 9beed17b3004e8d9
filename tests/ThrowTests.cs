/*
 * Plays the javelin and hammer events through the `Game` host: `RunUp` presses a start or continue
 * button and taps A and D in pairs, then holding and releasing S throws. Results are read from the
 * human's `roundTimes`, where a foul leaves 0, and from the host's `Output`. After three attempts
 * the best mark is shown, and the podium and round count are saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Javelin and hammer, played with typed commands: the start button, A/D taps, S held and let go.
public class ThrowTests
{
    static ZombieState Player => GameMaster.instance.GetHumanPlayer();

    /// <summary>
    /// Flattens n copies of the command list into one array, in order: Repeat(2, "a", "b") gives a,
    /// b, a, b.
    /// </summary>
    static string[] Repeat(int n, params string[] commands) => Enumerable.Repeat(commands, n).SelectMany(c => c).ToArray();

    // Start the attempt (first button or continue), then run up to the javelin line with n tap pairs.
    static void RunUp(Game game, string button, int pairs) =>
        game.Do("click GameMaster." + button, "wait 2").Do(Repeat(pairs, "key A", "key D"));

    [Fact]
    public void JavelinThrowIsMarkedAndTheBirdItHitsFalls()
    {
        using var game = new Game("ZO-javaline");
        // 55 tap pairs bring the runner near the line without crossing it; the foul test below
        // uses 80, which crosses it.
        RunUp(game, "OnPreGameStartGameButtonPressed", 55);
        game.Do("hold S", "wait 0.95", "up S", "wait 3");
        Assert.True(Player.throwingBehaviour.javelin.dust_front.isPlaying, "the dust where the javelin lands");
        game.Do("wait 3", "show");
        var bird = GameObject.Find("Bird1").transform.position;
        Assert.True(bird.y < 0, "the bird in the javelin's path falls: " + bird);
        float mark = Player.roundTimes[0];
        // The mark is the first attempt's distance and is expected between 70 and 90.
        Assert.InRange(mark, 70, 90);
        // The mark is shown with two decimals ("N2") followed by "m".
        Assert.Contains("Mark: " + mark.ToString("N2") + "m", game.Output);
        Assert.Contains("Great throw!", game.Output);
    }

    [Fact]
    public void JavelinOverTheLineIsAFoulAndTheBestMarkGoesToTheAwards()
    {
        using var game = new Game("ZO-javaline");
        RunUp(game, "OnPreGameStartGameButtonPressed", 80);
        // The 80-pair run-up crosses the line and sets the fault flag even though S is never
        // pressed.
        Assert.True(Player.onFault);
        game.Do("wait 10", "show");
        Assert.Contains("Foul! That throw does not count.", game.Output);
        Assert.Contains("Attempts: 1/3", game.Output);
        Assert.Equal(0, Player.roundTimes[0]);

        RunUp(game, "OnMidgameContinueGameButtonPressed", 55);
        game.Do("hold S", "wait 0.75", "up S", "wait 6");
        float best = Player.roundTimes[1];
        Assert.InRange(best, 30, 70);
        RunUp(game, "OnMidgameContinueGameButtonPressed", 80);
        game.Do("wait 10", "show");
        Assert.Contains("Attempts: 3/3", game.Output);
        // The final mark is the best of the three attempts: the valid second throw, since the two
        // fouls are stored as 0.
        Assert.Contains("Mark: " + best.ToString("N2") + "m", game.Output);

        var save = SaveData.Instance;
        var podium = new[] { save.LastRoundFirstPlace, save.LastRoundSecondPlace, save.LastRoundThirdPlace };
        // If the player placed in the top three, its name is on the podium at that place;
        // otherwise it is absent and `IndexOf` gives -1.
        Assert.Equal(save.PlayerPlace < 3 ? save.PlayerPlace : -1, System.Array.IndexOf(podium, Player.currentName));
        // One finished event adds one to the javelin round count.
        Assert.Equal(1, save.GetDisciplineTimes(GameMaster.GameMode.javelinThrow).roundCount);
        game.Do("click GameMaster.OnPostgameEndGameButtonPressed", "wait 1");
        Assert.Contains("scene ZO-Awards", game.Output);
    }

    [Fact]
    public void HammerSpunAndLetGoIsMarked()
    {
        using var game = new Game("ZO-Hammer");
        // Ten tap pairs spaced 0.1 s apart spin the hammer until it is ready to throw.
        game.Do("click GameMaster.OnPreGameStartGameButtonPressed", "wait 2").Do(Repeat(10, "key A", "key D", "wait 0.1"));
        Assert.True(Player.throwingBehaviour.readyToThrow);
        game.Do("hold S", "wait 0.1", "up S", "wait 6", "show");
        float mark = Player.roundTimes[0];
        Assert.InRange(mark, 60, 90);
        Assert.Contains("Mark: " + mark.ToString("N2") + "m", game.Output);
        Assert.Contains("Great throw!", game.Output);
    }

    [Fact]
    public void HammerSpinThatSlowsOrLastsTooLongFails()
    {
        using var game = new Game("ZO-Hammer");
        // Only three spins and then 2 s without taps: the spin slows and fails.
        game.Do("click GameMaster.OnPreGameStartGameButtonPressed", "wait 2").Do(Repeat(3, "key A", "key D", "wait 0.1"));
        game.Do("wait 2");
        Assert.True(Player.throwingBehaviour.spinFail, "slowed before three turns");
        game.Do("wait 5", "show");
        Assert.Contains("Foul! That throw does not count.", game.Output);
        Assert.Equal(0, Player.roundTimes[0]);

        // Thirty spins on the second attempt last too long and also fail, again scored 0.
        game.Do("click GameMaster.OnMidgameContinueGameButtonPressed", "wait 2").Do(Repeat(30, "key A", "key D", "wait 0.1"));
        Assert.True(Player.throwingBehaviour.spinFail, "spun past the time allowed");
        game.Do("wait 5", "show");
        Assert.Contains("Attempts: 2/3", game.Output);
        Assert.Equal(0, Player.roundTimes[1]);
    }

    [Fact]
    public void PauseFreezesTheRunUpAndCancelLeavesTheEvent()
    {
        using var game = new Game("ZO-javaline");
        RunUp(game, "OnPreGameStartGameButtonPressed", 20);
        float x = Player.transform.position.x;
        game.Do("click GameMaster.Pause", "wait 2", "show");
        // While paused the player does not move for 2 s, and the attempt count stays at 1.
        Assert.Equal(x, Player.transform.position.x);
        Assert.Contains("Attempts: 1/3", game.Output);
        game.Do("click GameMaster.Unpause", "wait 4.5").Do(Repeat(10, "key A", "key D"));
        // After unpausing, tapping moves the player more than 2 units ahead.
        Assert.True(Player.transform.position.x > x + 2);
        game.Do("click GameMaster.CancelEvent", "wait 1");
        Assert.Contains("scene ZO-DisciplineSelector", game.Output);
    }
}
