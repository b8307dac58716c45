/*
 * Drives the customization grid and its prize draw through TestGame runs, each started from pref
 * lines and steered with click, press, leave, release, back and wait commands. The private helpers
 * turn engine objects into the names the checks compare: sprite names, the playing clip, and the
 * selected item. The tests cover equipping owned items, a winning draw that equips its prize, and
 * draws refused for too few coins or when nothing is left locked.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomizationTests
{
    /// <summary>
    /// Unity names instantiated objects with "(Clone)", so this matches every grid cell. The tests
    /// pick one cell by adding '#' and a number.
    /// </summary>
    private const string Cell = "CustomizationButton(Clone)";

    // The clip an Animation plays: the stand-in moves nothing, so this is what shows a container leave.
    private static string Playing(string name)
    {
        // Reads the private m_playing field by reflection and gives the clip's name, or null if no
        // clip is set.
        FieldInfo field = typeof(Animation).GetField("m_playing", BindingFlags.NonPublic | BindingFlags.Instance);
        return (field.GetValue(TestGame.Find<Animation>(name)) as AnimationClip)?.name;
    }

    private static string Sprite(string name) => TestGame.Find<Image>(name).sprite.name;

    private static string RocketSprite() => Rocket.Instance.EngineSetup[0].GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>
    /// The Selected marker must sit directly under the equipped cell, because its parent's
    /// CustomizationButton supplies the item.
    /// </summary>
    private static string Selected() => GameHost.Find("Selected").transform.parent.GetComponent<CustomizationButton>().Item.Name;

    [Fact]
    public void CustomizeShowsTheGridAndEquipsOwnedItems()
    {
        using TestGame game = new TestGame("int CustomizationItem_Retro=1");
        // Split gives one more piece than there are matches; for example, two matches give three
        // pieces. So four "Locked: LOCKED" entries means four locked cells, and with Classic and
        // Retro that fits cells up to #6.
        string screen = game.Run("click Customize", "show");
        Assert.False(TestGame.Shows("MainContent"));
        Assert.Equal("Disappear", Playing("TopButtons"));
        Assert.True(TestGame.Shows(Cell + "#6") && !TestGame.Shows(Cell + "#7"));
        Assert.Equal("Classic", Selected());
        Assert.Equal(4, screen.Split("Locked: LOCKED").Length - 1);

        game.Run("wait 0.6");
        Assert.Equal(1f, TestGame.Find<ScrollRect>("Scroll").verticalNormalizedPosition);

        game.Run("click " + Cell + "#2");
        Assert.Equal("Classic", RocketSprite());
        Assert.Equal("Classic", Selected());

        game.Run("click " + Cell + "#4");
        Assert.Equal("Retro", RocketSprite());
        Assert.Equal("Retro", Selected());

        game.Run("click CloseCustomization");
        Assert.True(TestGame.Shows("MainContent"));
        Assert.False(TestGame.Shows("CustomizationContent"));
        Assert.Equal("Appear", Playing("TopButtons"));
        Assert.Equal("Retro", Sprite("CustomizationIcon"));

        // Only the first open scrolls.
        IngameUIManager.Instance.CustomizationPage.m_scrollRect.verticalNormalizedPosition = 0.5f;
        game.Run("click Customize", "wait 0.6");
        Assert.Equal(0.5f, TestGame.Find<ScrollRect>("Scroll").verticalNormalizedPosition);
    }

    [Fact]
    public void PrizeDrawWinsEquipsAndClosesThePages()
    {
        using TestGame game = new TestGame("int Coins=100");
        // Closed while it appears: the camera stays on.
        game.Run("click Customize", "click OpenGacha", "click CloseGacha", "wait 1");
        Assert.False(TestGame.Shows("GachaContent"));
        Assert.True(TestGame.Shows("MainCamera"));

        game.Run("click OpenGacha");
        Assert.True(TestGame.Shows("LoopingText"));
        Assert.Equal("100", TestGame.Text("GachaPrice"));
        Assert.True(TestGame.Shows("BuyUp"));
        game.Run("wait 7");
        // The x value lies strictly between -600 and 0, so the looping text has moved but is not
        // back at its start.
        Assert.InRange(GameHost.Find("LoopingText").transform.localPosition.x, -599f, -1f);

        // A press only shows the pressed sprite, and leaving restores it. A release after leaving
        // buys nothing, so all 100 coins remain.
        Assert.Contains("[sound] buttonGachaActivate", game.Run("press BuyGacha"));
        Assert.True(TestGame.Shows("BuyDown"));
        game.Run("leave BuyGacha");
        Assert.True(TestGame.Shows("BuyUp"));
        game.Run("release BuyGacha");
        Assert.Equal(100, SaveData.GetCoinAmount());

        // Back does not cancel the paid draw. The prize is saved as owned at once, and the five
        // reel slots show five different sprites.
        game.Run("press BuyGacha", "release BuyGacha", "back");
        Assert.Equal(0, SaveData.GetCoinAmount());
        string prize = Sprite("PrizeItem");
        Assert.NotEqual("Classic", prize);
        Assert.Equal(1, PlayerPrefs.GetInt("CustomizationItem_" + prize));
        Assert.Equal(5, Enumerable.Range(1, 5).Select(i => Sprite("ReelItem" + i)).Distinct().Count());
        Assert.True(TestGame.Shows("GachaContent"));

        // Over 3.4 s the reel ticks fourteen times and stops on the win. The particle and
        // achievement come 0.2 s later.
        string output = game.Run("wait 3.4");
        Assert.Equal(14, output.Split("[sound] gachaScrollTick").Length - 1);
        Assert.Contains("[sound] stopGacha", output);
        Assert.Contains("[sound] gachaWin", output);
        Assert.False(TestGame.Find<ParticleSystem>("RewardParticle").isPlaying);
        Assert.Contains("[achievement]", game.Run("wait 0.2"));
        Assert.True(TestGame.Find<ParticleSystem>("RewardParticle").isPlaying);
        Assert.Equal("Flash", Playing("ExplosionFlash"));

        // The pages close in order. Customization is gone between 2.3 s and 2.5 s. 0.5 s after
        // that, the rocket is rebuilt with the prize and the draw page is hidden.
        game.Run("wait 2.3");
        Assert.True(TestGame.Shows("CustomizationContent"));
        game.Run("wait 0.2");
        Assert.False(TestGame.Shows("CustomizationContent"));
        Assert.True(TestGame.Shows("MainContent"));

        Assert.Contains("[sound] rocketConstruct", game.Run("wait 0.5"));
        Assert.False(TestGame.Shows("GachaContent"));
        Assert.Equal(prize, RocketSprite());
        Assert.Equal(prize, Sprite("CustomizationIcon"));
        game.Run("click Customize");
        Assert.Equal(prize, Selected());
    }

    [Fact]
    public void DrawNeedsCoinsAndALockedItem()
    {
        // 99 coins is one short of the 100 price, so the press and release print nothing and start
        // no reel.
        using (TestGame poor = new TestGame("int Coins=99"))
        {
            poor.Run("click Customize", "click OpenGacha");
            Assert.True(TestGame.Shows("BuyNotAvailable"));
            Assert.Equal("", poor.Run("press BuyGacha", "release BuyGacha"));
            Assert.False(TestGame.Shows("ScrollPrizes"));
        }

        // Owning these four leaves Alien as the only locked item. The draw must give Alien, and
        // 100 of the 200 coins remain.
        string[] owned = { "Striped", "Golden", "Retro", "Shuttle" };
        using TestGame game = new TestGame(owned.Select(n => "int CustomizationItem_" + n + "=1").Append("int Coins=200").ToArray());
        game.Run("click Customize", "click OpenGacha", "press BuyGacha", "release BuyGacha");
        Assert.Equal("Alien", Sprite("PrizeItem"));

        // With nothing locked, the button shows its all-out state and another draw spends none of
        // the 100 coins.
        game.Run("wait 7", "click Customize", "click OpenGacha");
        Assert.True(TestGame.Shows("BuyAllOut") && !TestGame.Shows("BuyUp"));
        game.Run("press BuyGacha", "release BuyGacha");
        Assert.Equal(100, SaveData.GetCoinAmount());
        Assert.False(TestGame.Shows("ScrollPrizes"));
    }
}
