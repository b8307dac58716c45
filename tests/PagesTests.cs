/*
 * Drives the game through TestGame commands such as click, back, swipe, wait, pause and resume,
 * and checks which named content objects exist, their texts, saved prefs and tagged output lines
 * such as [scene], [sound] and [ad]. Prefs lines given to the constructor set up each case, and
 * Restart runs a second start on the same prefs file to check what persists.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PagesTests
{
    // A pause and a resume that many minutes later.
    static void Away(TestGame game, double minutes)
    {
        game.Run("pause");
        // The stamp is replaced between pause and resume so the resume reads it; negative minutes
        // put it in the past, as time away, and positive ones in the future, as a clock set back.
        PlayerPrefs.SetString("SuspendTimeStamp", DateTime.UtcNow.AddMinutes(minutes).ToString());
        game.Run("resume");
    }

    [Fact]
    public void BackClosesPagesThenOpensQuitDialog()
    {
        using TestGame game = new TestGame();
        // Gacha opens from the customization page, so the first back must leave customization
        // showing.
        game.Run("click Customize", "click OpenGacha", "wait 1", "back", "wait 1");
        Assert.False(TestGame.Shows("GachaContent"));
        Assert.True(TestGame.Shows("CustomizationContent"));
        game.Run("back");
        Assert.False(TestGame.Shows("CustomizationContent"));

        // Back on the main screen: the quit dialog, whose Quit ends the program.
        game.Run("back");
        Assert.True(TestGame.Shows("QuitDialogContent"));
        game.Run("click Quit");
        Assert.True(game.Host.Finished);
    }

    [Fact]
    public void BackPausesAndResumesTheFlight()
    {
        using TestGame game = new TestGame();
        // The score read right after back must stay unchanged through the following wait while
        // paused.
        game.Run("click Ignition", "wait 2.5", "back");
        int score = GameManager.Instance.Score;
        game.Run("wait 1");
        Assert.True(TestGame.Shows("PauseContent"));
        Assert.Equal(score, GameManager.Instance.Score);

        game.Run("click Resume", "wait 0.5");
        Assert.False(TestGame.Shows("PauseContent"));
        Assert.True(GameManager.Instance.Score > score);

        // Two backs pause and resume again, leaving time scale at 1 and no pause page.
        game.Run("back", "back");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(TestGame.Shows("PauseContent"));
    }

    [Fact]
    public void SwipeRightClosesCustomizationOnlyBeforeLaunch()
    {
        using TestGame game = new TestGame();
        game.Run("click Customize", "swipe left");
        Assert.True(TestGame.Shows("CustomizationContent"));
        game.Run("swipe right");
        Assert.False(TestGame.Shows("CustomizationContent"));

        game.Run("click Ignition");
        // During flight the page is opened on its object directly, and the right swipe must then
        // leave it open.
        IngameUIManager.Instance.CustomizationPage.Open();
        game.Run("swipe right");
        Assert.True(TestGame.Shows("CustomizationContent"));
    }

    [Fact]
    public void PlanetWithoutSettlersShowsHowToReachMars()
    {
        using TestGame game = new TestGame("int EngineCount=6");
        // No [scene] line in the output means no scene was loaded; six engines alone give the
        // how-to-reach-Mars page.
        Assert.DoesNotContain("[scene]", game.Run("click Planet", "wait 1"));
        Assert.True(TestGame.Shows("AccessMarsContent"));
    }

    [Fact]
    public void MarsLockedShowsItsTutorial()
    {
        using TestGame game = new TestGame();
        game.Run("click MarsLocked");
        Assert.True(TestGame.Shows("MarsLockedTutorialContent"));
    }

    [Fact]
    public void PlanetTravelsToMarsAndBack()
    {
        using TestGame game = new TestGame("int EngineCount=6", "int PeopleOnMars=5", "int Tutorial_MarsUnlock=1");
        // With six engines, five settlers and the Mars unlock tutorial seen, the planet tutorial
        // shows at start and Planet starts the trip.
        Assert.True(TestGame.Shows("PlanetTutorial"));
        Assert.DoesNotContain("[scene]", game.Run("click Planet"));
        Assert.True(TestGame.Shows("LoadingScreen(Clone)"));

        // The scene loads within the 0.6 second wait, after the loading screen.
        Assert.Contains("[scene] Menu", game.Run("wait 0.6"));
        Assert.Equal("Mars", TestGame.Text("PlanetText"));
        Planet.ColorSet colors = Planets.GetPlanet(Planet.Type.Mars).Colors;
        Assert.Equal(colors.Base, TestGame.Find<Image>("Background").color);
        Assert.Equal(colors.Shadow, TestGame.Find<Shadow>("Background").effectColor);
        // Mars on the button, Europa next.
        Assert.False(TestGame.Shows("EarthIcon"));
        Assert.True(TestGame.Shows("EuropaIcon"));
        Assert.True(TestGame.Shows("WelcomeToMarsContent"));
        Assert.False(TestGame.Shows("PlanetTutorial"));
        game.Run("wait 4");
        Assert.False(TestGame.Shows("PlanetText"));

        // Closing the welcome page and clicking Planet again returns to Earth.
        game.Run("click Close", "click Planet", "wait 1");
        Assert.Equal("Earth", TestGame.Text("PlanetText"));
        Assert.False(TestGame.Shows("EuropaIcon"));

        // No welcome tutorial on a second visit.
        game.Run("click Planet", "wait 1");
        Assert.Equal("Mars", TestGame.Text("PlanetText"));
        Assert.False(TestGame.Shows("WelcomeToMarsContent"));
    }

    [Fact]
    public void FirstLaunchShowsHowToPlayOnce()
    {
        string prefs = Path.GetTempFileName();
        for (int i = 0; i < 2; i++)
        {
            // Built without TestGame so the prefs lack its FirstLaunch and seen tutorial lines;
            // both starts share one file, so only the first shows how to play.
            GameHost host = new GameHost(new StringWriter(), prefs, 1);
            host.Start();
            Assert.Equal(i == 0, TestGame.Shows("HowToPlayContent"));
            Assert.False(TestGame.Shows("WelcomePageContent"));
            host.Quit();
        }
        File.Delete(prefs);
    }

    [Fact]
    public void LaterStartWelcomesWithOfflineCoins()
    {
        using TestGame game = new TestGame("int Coins=5", "string SuspendTimeStamp=" + DateTime.UtcNow.AddMinutes(-3));
        // Five coins and a stamp three minutes old: the welcome page offers 3 and the saved total
        // becomes 8.
        Assert.Equal("3", TestGame.Text("WelcomeCoins"));
        Assert.Equal(8, SaveData.GetCoinAmount());
    }

    [Fact]
    public void ResumeWelcomesAfterAMinuteAwayOnly()
    {
        using TestGame game = new TestGame("int Coins=5");
        // Under a minute, or a clock set back: nothing.
        Away(game, -0.9);
        Away(game, 5);
        Assert.False(TestGame.Shows("WelcomePageContent"));
        Assert.Equal(5, SaveData.GetCoinAmount());

        // Two minutes away yields 2 coins, raising 5 to 7.
        Away(game, -2);
        Assert.Equal("2", TestGame.Text("WelcomeCoins"));
        Assert.Equal(7, SaveData.GetCoinAmount());
    }

    [Fact]
    public void SettingsAudioSilencesAcrossStarts()
    {
        using TestGame game = new TestGame();
        // The Audio toggle set here must still silence sound after Restart, until clicked again.
        game.Run("click Settings", "click Audio");
        Assert.DoesNotContain("[sound]", game.Run("click Close", "click Ignition", "wait 3"));
        Assert.False(TestGame.Shows("SettingsPageContent"));

        game.Restart();
        Assert.DoesNotContain("[sound]", game.Run("click Settings"));
        Assert.Contains("[sound]", game.Run("click Audio"));
    }

    [Fact]
    public void RankAndHelpPagesOpenAndClose()
    {
        using TestGame game = new TestGame("int PeopleOnMars=30");
        game.Run("click Rank");
        Assert.Equal("2", TestGame.Text("RankText"));
        Assert.Equal("30", TestGame.Text("RankPeopleText"));
        game.Run("click Close", "click Help");
        Assert.False(TestGame.Shows("RankPageContent"));
        Assert.True(TestGame.Shows("HowToPlayContent"));
        game.Run("click Close");
        Assert.False(TestGame.Shows("HowToPlayContent"));
    }

    [Fact]
    public void RankUpPageShowsOnceAtStart()
    {
        using TestGame game = new TestGame("int PeopleOnMars=10", "int NewRankWaiting=1");
        // A waiting rank-up with ten settlers shows rank 1 at start, and the next start no longer
        // shows it.
        Assert.Equal("1", TestGame.Text("RankUpText"));
        game.Restart();
        Assert.False(TestGame.Shows("RankUpPageContent"));
    }

    [Fact]
    public void NoAdsIsUnpaidAndAdsStay()
    {
        using TestGame game = new TestGame("int NoAds=1");
        // A NoAds pref of 1 alone does not stop ads: the button reports not paid and launch still
        // prints a banner.
        Assert.Contains("not paid", game.Run("click NoAds"));
        Assert.Contains("[ad] banner", game.Run("click Ignition"));
    }
}
