using Xunit;
public class SmokeTests
{
    [Fact]
    public void MenuStarts()
    {
        using var game = new Game("ZO-Menu");
        Assert.Contains("scene ZO-Menu", game.Output);
    }
}
