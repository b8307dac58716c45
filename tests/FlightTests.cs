/*
 * Flies the rocket through TestGame runs. It covers the countdown, the Mars launch cooldown as it
 * runs, pauses and resumes, and flights that explode, peak or land on Mars, with what each ending
 * shows and pays. OnMars builds a Mars save from extra pref lines, and Fly launches the rocket and
 * taps each stage after a fixed burn. Outcomes are read from GameManager, SaveData,
 * ResourceManager, the Mars singleton and the host's output lines.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using End = GameManager.EndSituation;

public class FlightTests
{
    static TestGame OnMars(params string[] prefs) => new TestGame(new[] { "int CurrentPlanet=1", "int AccessedMars=1",
        "int EngineCount=6", "int PeopleOnMars=1", "int Tutorial_MarsUnlock=1" }.Concat(prefs).ToArray());

    /// <summary>
    /// This counts by the "(Clone)" name, so it counts every instantiated settler that
    /// Engine.Objects returns.
    /// </summary>
    static int Settlers() => Engine.Objects().Count(o => o.name == "Settler(Clone)");

    // Taps each stage after it has burnt for that long.
    static void Fly(TestGame game, int stages, float burn)
    {
        game.Run("click Ignition", "wait 2.3");
        for (int i = 0; i < stages; i++)
        {
            game.Run("wait " + burn, "tap");
        }
    }

    [Fact]
    public void LaunchOnEarthCountsDownAndClearsTheScreen()
    {
        using TestGame game = new TestGame();
        // Ignition shows a banner, starts the count at 3 and hides the menu UI. Back during the
        // countdown opens the pause page.
        string output = game.Run("click Ignition");
        Assert.Contains("[ad] banner", output);
        Assert.Contains("[sound] countDown03", output);
        Assert.Equal("3", TestGame.Text("CountdownText"));
        Assert.False(TestGame.Shows("CoinVisuals") || TestGame.Shows("MainContent") || TestGame.Shows("Ignition"));

        Assert.Matches("countDown02(.|\n)*countDown01", game.Run("wait 1.5"));
        Assert.False(TestGame.Shows("Settings"));
        game.Run("back");
        Assert.True(TestGame.Shows("PauseContent"));
    }

    [Fact]
    public void MarsCooldownBlocksLaunchAndKeepsTheTimeAway()
    {
        // 3725 s saved, 100 s away: 1h 0m 25s.
        using TestGame game = OnMars("float LaunchCooldownMars=3725", "int LaunchTimesMars=5",
            "string SuspendTimeStamp=" + DateTime.UtcNow.AddSeconds(-100));
        Assert.Equal("1 0", TestGame.Text("Hours") + TestGame.Text("Minutes"));
        string seconds = TestGame.Text("Seconds");

        // Ignition during a cooldown gives no banner. It plays the timer animation and shows the
        // fuel station tutorial, which is gone 2.1 s later.
        Assert.DoesNotContain("[ad] banner", game.Run("click Ignition"));
        Assert.True(TestGame.Find<Animation>("Timer").isPlaying);
        Assert.True(TestGame.Shows("FuelStationTutorial") && TestGame.Shows("Ignition"));
        game.Run("wait 2.1");
        Assert.False(TestGame.Shows("FuelStationTutorial"));
        Assert.NotEqual(seconds, TestGame.Text("Seconds"));

        // Pausing saves the time left, which is about 3625 s less the seconds run, so 3618 to
        // 3623. On resume, a stamp 3600 s back leaves about 20 s, which shows as 0 h 0 m.
        game.Run("pause");
        Assert.InRange(SaveData.GetLaunchCooldown(Planet.Type.Mars), 3618f, 3623f);
        PlayerPrefs.SetString("SuspendTimeStamp", DateTime.UtcNow.AddSeconds(-3600).ToString());
        game.Run("resume", "wait 0.1");
        Assert.Equal("0 0", TestGame.Text("Hours") + TestGame.Text("Minutes"));
    }

    [Fact]
    public void MarsCooldownRunsAndIsSavedWhileOnEarth()
    {
        using TestGame game = new TestGame("int AccessedMars=1", "int PeopleOnMars=1", "int LaunchTimesMars=5", "float LaunchCooldownMars=600");
        game.Run("wait 10", "pause");
        // The cooldown also runs on Earth: 600 s less 10 s saves as 589 to 591.
        Assert.InRange(SaveData.GetLaunchCooldown(Planet.Type.Mars), 589f, 591f);
    }

    [Fact]
    public void MarsLaunchesAreFreeFiveTimesThenWait()
    {
        using TestGame game = OnMars("float LaunchCooldownMars=3725", "int LaunchTimesMars=4", "int FuelStationLevel=2");
        // The fifth launch is still free. Afterwards the saved cooldown drops from 3725 s to
        // 119–120 s at fuel station level 2.
        Assert.Contains("[ad] banner", game.Run("click Ignition"));
        game.Run("pause");
        Assert.InRange(SaveData.GetLaunchCooldown(Planet.Type.Mars), 119f, 120f);

        // A cooldown that runs out lets the launch go.
        using TestGame next = OnMars("float LaunchCooldownMars=1", "int LaunchTimesMars=5");
        Assert.True(TestGame.Shows("Timer") && !TestGame.Shows("TapToStart"));
        next.Run("wait 1.1");
        Assert.True(TestGame.Shows("TapToStart") && !TestGame.Shows("Timer"));
        Assert.Contains("[ad] banner", next.Run("click Ignition"));
    }

    [Fact]
    public void BurntOutStageExplodesAndGameOverPageRewards()
    {
        using TestGame game = new TestGame("int EngineCount=2", "int PeopleInRocket=2", "int Coins=5");
        // The tap 3.3 s after ignition drops Stage1, and 2 s later the flight has exploded.
        game.Run("click Ignition", "wait 3.3", "tap");
        Assert.False(TestGame.Shows("Stage1"));
        game.Run("wait 2");
        Assert.Equal(End.Exploded, GameManager.Instance.EndReason);
        // An explosion kills the passengers, pays score/10 coins and saves the score as the best.
        // For example, a score of 310 pays +31.
        int score = GameManager.Instance.Score;
        Assert.InRange(score, 300, 320);
        Assert.True(TestGame.Shows("CasualtyNotice"));
        Assert.Equal(0, ResourceManager.CurrentPeopleInRocket);
        Assert.Equal("+" + score / 10, TestGame.Text("CoinAdd"));
        Assert.Equal(score, SaveData.GetBestScore());

        Assert.Matches("Telbetor square(.|\n)*interstitial", game.Run("wait 1.1"));
        game.Run("wait 1");
        Assert.Equal(score + " m", TestGame.Text("Topic"));
        Assert.Equal("20", TestGame.Text("RewardAmount"));
        Assert.False(TestGame.Shows("Leaderboard") || TestGame.Shows("Achievements"));

        // The reward adds 20 to the 5 starting coins plus the score/10 gain. For a score of 310,
        // that is 25 + 31 = 56.
        game.Run("click Reward");
        Assert.Equal("20 coins received!", TestGame.Text("AdResultText"));
        Assert.Equal(25 + score / 10, ResourceManager.CurrentCoinAmount);
        AdManager.OnRewardedAdFailed();
        Assert.Equal("Wait and try again!", TestGame.Text("AdResultText"));
        Assert.Contains("[url] https://www.facebook.com/", game.Run("click Facebook"));
        Assert.Matches("square removed(.|\n)*\\[scene\\] Menu", game.Run("click Retry"));
    }

    [Fact]
    public void PeakKeepsPassengersAndLateAdResultsAreDropped()
    {
        using TestGame game = new TestGame("int PeopleInRocket=2", "int BestScore=1000");
        // A rewarded-ad success with no reward pending pays nothing.
        AdManager.OnRewardedAdSuccess();
        Assert.Equal(0, ResourceManager.CurrentCoinAmount);

        // A peak keeps the passengers aboard and leaves the best score of 1000 in place.
        Fly(game, 1, 1f);
        Assert.Equal(End.PeakAchieved, GameManager.Instance.EndReason);
        Assert.False(TestGame.Shows("CasualtyNotice"));
        Assert.Equal(2, ResourceManager.CurrentPeopleInRocket);
        Assert.Equal(1000, SaveData.GetBestScore());

        // Six stages and passengers, but short of Mars.
        using TestGame low = new TestGame("int PeopleInRocket=2", "int EngineCount=6", "int Tutorial_MarsUnlock=1");
        // 1.5 s burns fall short of Mars, while the landing test lands with 1.9 s burns.
        Fly(low, 6, 1.5f);
        Assert.Equal(End.PeakAchieved, GameManager.Instance.EndReason);
    }

    [Fact]
    public void LandingSettlesPassengersWhoHopSpeakAndRankUp()
    {
        using TestGame game = new TestGame("int EngineCount=6", "int PeopleOnMars=8", "int PeopleInRocket=3", "int Tutorial_MarsUnlock=1");
        // Eight settlers are saved, but only five Settler objects exist at start.
        Assert.Equal(5, Settlers());
        Fly(game, 6, 1.9f);
        // The three passengers join the eight on Mars, giving 11 saved, and a new rank waits.
        Assert.Equal(End.LandedOnPlanet, GameManager.Instance.EndReason);
        Assert.True(TestGame.Shows("Share") && TestGame.Shows("Continue"));
        Assert.Equal(11, SaveData.GetPeopleOnMars());
        Assert.True(SaveData.IsNewRankWaiting());

        // The last settler spawned lands within 12 units of the land node and moves in x within a
        // second.
        Transform landed = Engine.Objects().Last(o => o.name == "Settler(Clone)").transform;
        Vector3 start = landed.position;
        Assert.InRange((start - Mars.Instance.LandNode.position).magnitude, 0f, 12f);
        game.Run("wait 1");
        Assert.NotEqual(start.x, landed.position.x);

        bool spoke = false;
        for (int i = 0; i < 16 && !spoke; i++)
        {
            game.Run("wait 1");
            spoke = TestGame.Shows("SpeechBubble");
        }
        Assert.True(spoke);

        // A settler with no ground below is turned off and left out of the speech list.
        GameHost.Find("Ground").SetActive(false);
        int listed = Mars.Instance.PeopleOnMars.Count;
        Mars.Instance.LandPeople(1);
        Assert.Equal(listed, Mars.Instance.PeopleOnMars.Count);

        // After Share and Continue, nine Settler objects exist. This matches the five at start,
        // the three landed and the one LandPeople made.
        Assert.Contains("[share] screenshot.png", game.Run("click Share", "wait 0.3"));
        game.Run("click Continue", "wait 0.1");
        Assert.True(TestGame.Shows("RankUpPageContent"));
        Assert.Equal(9, Settlers());
    }
}
