/*
 * Tests the game's start-up and player state through the scene: the loading screen, saving on
 * pause and loading on restart, localized texts, per-island resource counters, the booster's
 * remote values, buying and using an idle token, and a unit finding its controller. Each test
 * starts through GameHost and reads results back from named UI texts or the player.
 */
using System.IO;
using ALRIRIO;
using UnityEngine;
using Xunit;

public class GameStateTests
{
    static PlayerController Player => PlayerController.instance;

    [Fact]
    public void LoadingScreenShowsTheVersionAndTakesTapsOnlyOnceTheStateIsLoaded()
    {
        Engine.Reset();
        // Only one frame runs here, not GameHost's two, so the taps below are checked while
        // gameStateLoaded is still false.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Engine.Load(Scenes.Game);
        Engine.Frame(0.1f);
        Assert.Equal("Version 1.4.2", GameHost.Text("VersionText"));
        Assert.False(GameController.instance.gameStateLoaded);
        // A tap before the state has loaded leaves the loading text empty; a second tap shows
        // Loading....
        GameHost.Click("LoadingScreen");
        Assert.Equal("", GameHost.Text("LoadingText"));
        GameHost.Click("LoadingScreen");
        Assert.Equal("Loading...", GameHost.Text("LoadingText"));
    }

    [Fact]
    public void StateSavedOnPauseComesBackOnTheNextStartWithOneInitializedEvent()
    {
        GameHost.Start();
        Player.AddGems(7);
        Player.AddCoins(40, 0);
        // Pausing saves the state into SaveDir, and resuming must raise the resumed action exactly
        // once.
        Engine.Broadcast("OnApplicationPause", true);
        int resumed = 0;
        PlayerController.GameResumedAction onResume = () => resumed++;
        PlayerController.OnGameResumedAction += onResume;
        Engine.Broadcast("OnApplicationPause", false);
        PlayerController.OnGameResumedAction -= onResume;
        Assert.Equal(1, resumed);

        int initialized = 0;
        GameController.GameInitializedEvent onInit = () => initialized++;
        GameController.OnGameInitializedEvent += onInit;
        // Restarting on the same SaveDir loads the saved 7 gems and 40 coins. The handler is added
        // before Start so that the initialized event of the load is counted.
        GameHost.Start(GameHost.SaveDir);
        Engine.Run(1);
        GameController.OnGameInitializedEvent -= onInit;
        Assert.Equal(1, initialized);
        Assert.Equal("7", GameHost.Text("GemCounter"));
        // The coin counter shows the amount and, after a line break, the rate of 5 per second.
        Assert.Equal("40<br><size=50%>[5/sec]", GameHost.Text("CoinCounter"));
    }

    [Fact]
    public void LocalizedTextsAreTranslatedAndAKeyWithoutTranslationStays()
    {
        GameHost.Start();
        Assert.Equal("Shop", GameHost.Text("ShopTitle"));
        // ui.news has no translation, so the key itself is shown.
        Assert.Equal("ui.news", GameHost.Text("NewsTitle"));
        Assert.Equal("Tap to start", GameHost.Text("WaitingText"));
    }

    [Fact]
    public void CountersFollowTheirResourceOnTheCurrentIslandOnly()
    {
        GameHost.Start();
        Player.AddResource("wood", 1500, 0);
        // 1500 wood is shortened to 1.5K.
        Assert.Equal("1.5K", GameHost.Text("WoodCounter"));
        // Coins added to island 1 leave island 0's counter at 0.
        Player.AddCoins(30, 1);
        Assert.Equal("0<br><size=50%>[5/sec]", GameHost.Text("CoinCounter"));
        Assert.Equal("0", GameHost.Text("StoneCounter"));
        Player.AddCoins(30, 0);
        Assert.Equal("30<br><size=50%>[5/sec]", GameHost.Text("CoinCounter"));
    }

    [Fact]
    public void CoinBoosterShowsThePlayersSegmentVariables()
    {
        // A booster_timer of 3725 s is shown as 1:02:05 (3600 + 120 + 5 s).
        GameHost.Start(remoteSettings: "{\"booster_reward\": 3, \"booster_timer\": 3725}");
        GameHost.Find("CoinBooster").SendMessage("Initialize");
        Assert.Equal("Get 3X COINS", GameHost.Text("BoosterTitle"));
        Assert.Equal("For 1:02:05", GameHost.Text("BoosterEffect"));
    }

    [Fact]
    public void TokenIsBoughtWithGemsAfterConfirmingAndUsedForIdleCoins()
    {
        GameHost.Start();
        GameHost.Click("IdleToken");
        // With no gems, a tap on the token opens no dialogue.
        Assert.Null(GameHost.Find("DialoguePanel"));

        Player.AddGems(25);
        GameHost.Click("IdleToken");
        Assert.StartsWith("Would you like to buy the '1h Idle Coins' token", GameHost.Text("Question"));
        // Button 2 declines: the panel closes and no gems are taken.
        GameHost.Click("DialogueButton2");
        Assert.Null(GameHost.Find("DialoguePanel"));
        Assert.Equal(25, Player.GetGems());

        GameHost.Click("IdleToken");
        GameHost.Click("DialogueButton1");
        // Button 1 buys the token: 25 - 20 leaves 5 gems.
        Assert.Equal(5, Player.GetGems());
        Engine.Run(0.5);
        Assert.Equal("You have: 1", GameHost.Text("TokenCount"));

        GameHost.Click("IdleToken");
        GameHost.Click("DialogueButton1");
        // Using the token removes it from the player's items.
        Assert.Equal(0, Player.GetItemCount("IdleCoinToken1"));
        // the coins of 3600 s, and the first mission's reward for collecting 100 coins
        Assert.Equal(5 * 3600 + 50, Player.GetCoins(0));
    }

    [Fact]
    public void HutFindsTheGameControllerByName()
    {
        GameHost.Start();
        var hut = GameHost.Find("Hut").GetComponent<Hut>();
        // The spawn handler sets compGameController by looking the controller up.
        hut.OnUnitSpawned();
        Assert.Same(GameController.instance, hut.compGameController);
    }
}
