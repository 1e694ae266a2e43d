using Xunit;

/// <summary>The start: Bootstrap, then the main menu, with progress saved on a first run and read back on the next.</summary>
public class BootTests
{
    [Fact]
    public void BootsToTheMainMenuAndKeepsProgressAcrossRuns()
    {
        string data;
        using (var first = new Session())
        {
            data = first.DataPath;
            string screen = first.Run("wait 2", "screen");
            Assert.Contains("Title: MAIN MENU", screen);
            Assert.Contains("Play Button Text: PLAY", screen);
            Assert.True(ES3.KeyExists("myPlayerProgress"));
            Assert.Empty(first.Errors);
        }
        using var second = new Session(data);
        second.Run("wait 2");
        Assert.True(ES3.KeyExists("myPlayerProgress"));
        Assert.Equal(1, ES3.Load<PlayerProgData>("myPlayerProgress").currentLevel);
        Assert.Empty(second.Errors);
    }
}
