/*
 * Starts the game through TestGame with prefs lines, drives it with text commands, and checks
 * printed screen text, on-screen texts and saved data, including that a bought stage and a
 * flight's best score survive a Restart on the same prefs file.
 */
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void StartShowsTheMainScreen()
    {
        using TestGame game = new TestGame("int Coins=35");
        string screen = game.Run("show");
        Assert.Contains("CoinAmount: 35", screen);
        Assert.Contains("Stages: YOU HAVE 1 STAGES", screen);
        Assert.Contains("PiecePrice: 20", screen);
        Assert.Contains("Ignition [button]: LAUNCH", screen);
    }

    [Fact]
    public void BoughtStageAndFlightAreKeptForTheNextStart()
    {
        using TestGame game = new TestGame("int Coins=20");
        game.Run("click AddPiece");
        Assert.Equal("YOU HAVE 2 STAGES", TestGame.Text("Stages"));

        game.Run("click Ignition", "wait 3", "tap", "wait 1.5", "tap", "wait 1.5");
        Assert.True(TestGame.Shows("GameOverContent"));
        int best = SaveData.GetBestScore();
        Assert.InRange(best, 200, 250);

        game.Restart();
        Assert.Equal("YOU HAVE 2 STAGES", TestGame.Text("Stages"));
        Assert.Equal(best.ToString(), TestGame.Text("BestScoreText"));
        // The expected coin count is best / 10 with integer division, so a best of 234 expects 23.
        Assert.Equal((best / 10).ToString(), TestGame.Text("CoinAmount"));
    }
}
