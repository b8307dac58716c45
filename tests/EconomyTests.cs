/*
 * Checks the coin economy through TestGame runs started from pref lines. It covers the animated
 * coin counter, buying rocket stages and its tutorial, holding a button to buy passengers, fuel
 * station upgrades, the best score display and TimeFormat. Each test checks both what the screen
 * shows, through TestGame.Text, Shows and Find, and the stored state, through SaveData and
 * ResourceManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EconomyTests
{
    /// <summary>
    /// These are the same five pref lines that FlightTests.OnMars uses. Tests spread them into
    /// longer lists with "..".
    /// </summary>
    static readonly string[] Mars = { "int CurrentPlanet=1", "int EngineCount=6", "int PeopleOnMars=1", "int AccessedMars=1", "int Tutorial_MarsUnlock=1" };

    [Fact]
    public void CoinGainShowsThenCountsAndASpendCountsAtOnce()
    {
        // Ten minutes away pay ten welcome coins at start.
        using TestGame game = new TestGame("int Coins=50", "string SuspendTimeStamp=" + DateTime.UtcNow.AddMinutes(-10));
        // A gain shows first: at 1.9 s the counter still reads 50 with +10 beside it, and by 2.7 s
        // it reads 60.
        game.Run("wait 1.9");
        Assert.Equal("50", TestGame.Text("CoinAmount"));
        Assert.Equal("+10", TestGame.Text("CoinAdd"));
        game.Run("wait 0.8");
        Assert.Equal("60", TestGame.Text("CoinAmount"));
        game.Run("wait 1");
        Assert.False(TestGame.Shows("CoinAdd"));

        // A spend shows no label and starts counting at once. The 20-coin stage moves the display
        // from 60 toward 40, and the open range 41 to 59 proves it is mid-count.
        game.Run("click AddPiece");
        Assert.False(TestGame.Shows("CoinAdd"));
        Assert.InRange(int.Parse(TestGame.Text("CoinAmount")), 41, 59);
    }

    [Fact]
    public void BuyingAStageGrowsTheRocket()
    {
        using TestGame game = new TestGame("int Coins=35");
        // With 35 coins, the second stage costs 20 and leaves 15. The next stage's price of 80 is
        // greyed, and the second click buys nothing.
        string output = game.Run("click AddPiece");
        Assert.Equal(15, SaveData.GetCoinAmount());
        Assert.Equal(2, SaveData.GetEngineCount());
        Assert.Equal("YOU HAVE 2 STAGES", TestGame.Text("Stages"));
        Assert.Contains("[sound] rocketConstruct", output);
        Assert.True(TestGame.Find<Animation>("ExplosionFlash").isPlaying);
        Assert.True(TestGame.Find<ParticleSystem>("ConstructParticle").isPlaying);
        Assert.Equal(2f, GameHost.Find("RocketTower").transform.localScale.y);
        Assert.Equal("80", TestGame.Text("PiecePrice"));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), TestGame.Find<Text>("PiecePrice").color);

        game.Run("click AddPiece");
        Assert.Equal(15, SaveData.GetCoinAmount());
        Assert.Equal(2, SaveData.GetEngineCount());
    }

    [Fact]
    public void SixthStageOpensColonizationTenthHidesButton()
    {
        using TestGame game = new TestGame("int Coins=10000", "int EngineCount=5");
        // The sixth stage closes the stage tutorial and opens the Mars content, which stays closed
        // after a restart.
        Assert.True(TestGame.Shows("AddPieceTutorial"));
        game.Run("click AddPiece");
        Assert.False(TestGame.Shows("AddPieceTutorial"));
        Assert.True(TestGame.Shows("MarsUnlockContent") && TestGame.Shows("AddPeople") && TestGame.Shows("Planet") && !TestGame.Shows("MarsLocked"));

        game.Restart();
        Assert.False(TestGame.Shows("MarsUnlockContent"));
        game.Run("click AddPiece", "click AddPiece", "click AddPiece", "click AddPiece");
        Assert.Equal(10, SaveData.GetEngineCount());
        Assert.False(TestGame.Shows("AddPiece"));
    }

    [Fact]
    public void StageTutorialNeedsEarthFiveStagesAndTheCoins()
    {
        // Each case breaks one condition: 499 coins is one short, the second save is on Mars, and
        // the third already has six stages.
        string[][] cases = { ["int Coins=499", "int EngineCount=5"], [.. Mars, "int Coins=500", "int EngineCount=5"], ["int Coins=720", "int EngineCount=6"] };
        foreach (string[] prefs in cases)
        {
            using TestGame game = new TestGame(prefs);
            Assert.False(TestGame.Shows("AddPieceTutorial"));
        }
    }

    [Fact]
    public void HoldingAddPeopleBuysAtOnceThenRepeatsFaster()
    {
        using TestGame game = new TestGame("int Coins=1000", "int EngineCount=6", "int Tutorial_MarsUnlock=1");
        game.Run("wait 0.1");
        Assert.True(TestGame.Shows("AddPeopleTutorial"));

        // The press buys at once for 5 coins (1000 becomes 995), and the next price rises to 6.
        string output = game.Run("press AddPeople");
        Assert.Contains("[sound] spawnPeople", output);
        Assert.Equal(995, SaveData.GetCoinAmount());
        Assert.Equal("1", TestGame.Text("PeopleAmount"));
        Assert.Equal("6", TestGame.Text("PeoplePrice"));
        Assert.False(TestGame.Shows("AddPeopleTutorial"));

        // Holding repeats and speeds up. There are 2 passengers at 0.38 s and 6 after another 0.56
        // s, which is four more. Later, the same 0.56 s adds seven. Release stops the repeats.
        game.Run("wait 0.38");
        Assert.Equal(2, ResourceManager.CurrentPeopleInRocket);
        game.Run("wait 0.56");
        Assert.Equal(6, ResourceManager.CurrentPeopleInRocket);
        game.Run("wait 1.5");
        int people = ResourceManager.CurrentPeopleInRocket;
        game.Run("wait 0.56");
        Assert.Equal(people + 7, ResourceManager.CurrentPeopleInRocket);
        game.Run("release AddPeople", "wait 1");
        Assert.Equal(people + 7, ResourceManager.CurrentPeopleInRocket);
    }

    [Fact]
    public void AddPeopleShortOfCoinsAndAfterLanding()
    {
        using (TestGame game = new TestGame([.. Mars, "int Coins=4"]))
        {
            // Four coins cannot pay the 5-coin passenger, so no passenger is added.
            game.Run("press AddPeople", "release AddPeople");
            Assert.Equal(0, ResourceManager.CurrentPeopleInRocket);
            Assert.True(TestGame.Shows("AddPeopleNotActive") && !TestGame.Shows("AddPeopleActive"));
        }
        using (TestGame game = new TestGame(Mars))
        {
            game.Run("wait 0.1");
            Assert.False(TestGame.Shows("AddPeopleTutorial"));
        }
    }

    [Fact]
    public void FuelStationUpgradeClearsMarsTimer()
    {
        using TestGame game = new TestGame([.. Mars, "int Coins=650", "int LaunchTimesMars=5", "float LaunchCooldownMars=600"]);
        // The first upgrade costs 100 (650 becomes 550) and prices the next at 200. It also clears
        // the running cooldown, so TapToStart replaces the timer.
        Assert.True(TestGame.Shows("Timer"));
        game.Run("click FuelStationButton");
        Assert.Equal(550, SaveData.GetCoinAmount());
        Assert.Equal(1, SaveData.GetFuelStationLevel());
        Assert.True(TestGame.Shows("Upgrade1") && !TestGame.Shows("Upgrade0"));
        Assert.Equal("200", TestGame.Text("FuelStationPrice"));
        Assert.True(TestGame.Shows("TapToStart") && !TestGame.Shows("Timer"));

        // Two more upgrades reach level 3, after which the button is hidden.
        game.Run("click FuelStationButton", "click FuelStationButton");
        Assert.Equal(3, SaveData.GetFuelStationLevel());
        Assert.False(TestGame.Shows("FuelStationButton"));
    }

    [Fact]
    public void FuelStationShortOfCoinsIsDisabled()
    {
        using TestGame game = new TestGame([.. Mars, "int Coins=99"]);
        // With 99 coins the button is not interactable, so the host refuses the click and the
        // button is tinted a 0.3 grey.
        Assert.Contains("not interactable", game.Run("click FuelStationButton"));
        Assert.Equal(0, SaveData.GetFuelStationLevel());
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1f), TestGame.Find<Image>("FuelStationButton").color);
    }

    [Fact]
    public void BestScoreHidesInFlightAndShowsTheNewBest()
    {
        using TestGame game = new TestGame("int EngineCount=2", "int BestScore=100");
        Assert.Equal("100", TestGame.Text("BestScoreText"));
        game.Run("click Ignition", "wait 3");
        Assert.False(TestGame.Shows("BestScoreContent"));
        game.Run("tap", "wait 1.5", "tap", "wait 1.5");
        Assert.Equal(SaveData.GetBestScore().ToString(), TestGame.Text("BestScoreText"));
        Assert.True(SaveData.GetBestScore() > 100);
    }

    [Fact]
    public void ButtonsClick()
    {
        using TestGame game = new TestGame();
        game.Run("back");
        Assert.Contains("[sound] buttonClick", game.Run("click Close"));
    }

    [Fact]
    public void TimeFormatParts()
    {
        // 3725 s is 3600 + 120 + 5. The full string pads the seconds to two digits, but the single
        // parts do not.
        Assert.Equal("1h 2m 05s", TimeFormat.GetTimeAsString(3725));
        Assert.Equal("1", TimeFormat.GetTimeAsString(3725, TimeFormat.Type.Hours));
        Assert.Equal("2", TimeFormat.GetTimeAsString(3725, TimeFormat.Type.Minutes));
        Assert.Equal("5", TimeFormat.GetTimeAsString(3725, TimeFormat.Type.Seconds));
    }
}
