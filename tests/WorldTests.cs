/*
 * Tests world interaction. Touch presses the pointer at an object's position, StartAtStep
 * completes the first mission and then sets the tutorial step, and SpawnBuoy runs fifteen seconds
 * so the fishing spot spawns a buoy. The tests cover buoys and their coin payout, the tap boost,
 * the progress bar, the companion's states and walk, and the fog and cargo buttons.
 */
using System.Linq;
using ALRIRIO;
using UnityEngine;
using Xunit;

public class WorldTests
{
    static PlayerController Player => PlayerController.instance;

    /// <summary>
    /// Passes the object's world position to Engine.Pointer, so whatever lies under that point
    /// receives the tap.
    /// </summary>
    static void Touch(string name) => Engine.Pointer(GameHost.Find(name).transform.position, true);

    /// <summary>The first mission done (it sets tutorial step 1 and unlocks the companion), then the step given.</summary>
    static void StartAtStep(int step)
    {
        GameHost.Start();
        Player.AddCoins(100, 0);
        GameHost.Click("missionComplete");
        // The step is set after the mission, because completing it sets step 1.
        Player.data.currentStepInt = step;
    }

    static FishCatchable SpawnBuoy()
    {
        Engine.Run(15);
        return GameHost.Find("Buoy(Clone)").GetComponent<FishCatchable>();
    }

    [Fact]
    public void TapReachesTheObjectUnderThePointer()
    {
        GameHost.Start();
        Touch("FishingSpot");
        // A tap on the fishing spot plays its touched state, and two taps on the sparkles leave 5
        // particles.
        Assert.Equal("FSTouched", GameHost.Find("FishingSpot").GetComponent<Animator>().currentState);
        Touch("Sparkles");
        Touch("Sparkles");
        Assert.Equal(5, GameHost.Find("Sparkles").GetComponent<ParticleSystem>().particleCount);
    }

    [Fact]
    public void SpotSpawnsBuoysOnlyPastStepFiveAfterGrowingWaits()
    {
        StartAtStep(5);
        // At step 5 no buoy appears.
        Engine.Run(15);
        Assert.Null(GameHost.Find("Buoy(Clone)"));
        Player.data.currentStepInt = 6;
        // From step 6 the first buoy comes between 29 and 30.5 s.
        Engine.Run(29);
        Assert.Null(GameHost.Find("Buoy(Clone)"));
        Engine.Run(1.5);
        Assert.NotNull(GameHost.Find("Buoy(Clone)"));
    }

    [Fact]
    public void FullBarPaysCoinsScaledByTapsAndRarityDispensesThemAllAndTheBuoyGoesFiveSecondsLater()
    {
        StartAtStep(6);
        // A fixed random seed makes the spawned buoy common, so its rarity is 1.
        Random.InitState(3);
        var buoy = SpawnBuoy();
        int rarity = 1 + (int)buoy.type;
        Assert.Equal(FishType.Common, buoy.type);
        Assert.Equal(new Color(128 / 255f, 128 / 255f, 128 / 255f, 1), buoy.rend.material.color);
        // A buoy needs 5 taps per rarity level, so 5 for a common one.
        Assert.Equal(5 * rarity, buoy.maxProgressCount);
        double coins = Player.GetCoins(0);
        for (int i = 0; i < 5 * rarity; i++) Touch("Buoy(Clone)");
        // The full bar pays 5 × taps × rarity, here 5 × 5 × 1 = 25 coins, and a further tap pays
        // nothing.
        Assert.Equal(coins + 5 * (5 * rarity) * rarity, Player.GetCoins(0));
        Touch("Buoy(Clone)");
        Assert.Equal(coins + 5 * (5 * rarity) * rarity, Player.GetCoins(0));
        Assert.NotNull(buoy.GetComponent<CoinDispenser>());
        Assert.Equal("<sprite=1>" + 25 * rarity * rarity, buoy.transform.Find("FloatingText(Clone)").GetComponent<TMPro.TextMeshProUGUI>().text);
        var coinsSeen = new System.Collections.Generic.HashSet<Transform>();
        // Over 2.5 s the dispenser shows 3 coin effects per rarity level, then removes itself.
        for (int frame = 0; frame < 25; frame++)
        {
            Engine.Frame(0.1f);
            coinsSeen.UnionWith(buoy.transform.Cast<Transform>().Where(t => t.name == "CoinFX(Clone)"));
        }
        Assert.Equal(3 * rarity, coinsSeen.Count);
        Assert.Null(buoy.GetComponent<CoinDispenser>());
        // The buoy is gone 5 s after its bar filled: 25 frames of 0.1 s plus 2.5 s.
        Engine.Run(2.5);
        Assert.True(buoy == null);
    }

    [Fact]
    public void ProgressBarFillsFromItsMinimumToItsMaximum()
    {
        GameHost.Start();
        var bar = Object.Instantiate((ProgressBarUI)Resources.Load("ProgressBar", typeof(ProgressBarUI)));
        bar.minValue = 10;
        bar.maxValue = 20;
        // Progress is (value - min) / (max - min), so 10 gives 0 and 15 gives 0.5.
        bar.SetValue(10);
        Assert.Equal(0f, bar.currentProgress);
        bar.SetValue(15);
        Assert.Equal(0.5f, bar.currentProgress);
    }

    [Fact]
    public void TapBoostMultipliesTheCatchByFifty()
    {
        StartAtStep(6);
        GameHost.Click("IffyCard");
        GameHost.Click("DialogueButton1");
        var buoy = SpawnBuoy();
        // One tap short of full, so the next tap pays the boosted catch of 5 × 50 × rarity.
        buoy.currentProgressCount = buoy.maxProgressCount - 1;
        double coins = Player.GetCoins(0);
        Touch("Buoy(Clone)");
        Assert.Equal(coins + 5 * 50 * (1 + (int)buoy.type), Player.GetCoins(0));
    }

    [Fact]
    public void UntouchedBuoyGoesAfterItsLifetimeAndItsFishSwimToTheTarget()
    {
        StartAtStep(6);
        var buoy = SpawnBuoy();
        var fish = buoy.transform.Find("Fish1");
        var target = GameHost.Find("ProductTarget").transform.position;
        float before = Vector3.Distance(fish.position, target);
        Engine.Run(2);
        // Within two seconds the fish are more than 5 units closer to the target; the untouched
        // buoy is gone by 10.5 s.
        Assert.True(Vector3.Distance(fish.position, target) < before - 5);
        Engine.Run(8.5);
        Assert.True(buoy == null);
    }

    [Fact]
    public void CompanionStandsConfusedSaysHelloAndTheTutorialDialogueBringsItToIdle()
    {
        GameHost.Start();
        Player.AddCoins(100, 0);
        // One frame after mission 1's coins, the companion is confused and greets the player.
        Engine.Frame(0.1f);
        var ai = GameHost.Find("Companion").GetComponent<CharacterAI>();
        Assert.Equal(CharacterState.Confused, ai.state);
        Assert.Equal("Ooohhh... Hello!", UIController.instance.speechBubble.message.text);
        Engine.Run(3);
        Assert.False(UIController.instance.speechBubble.gameObject.activeSelf);

        GameHost.Click("missionComplete");
        // The popup tap starts the tutorial dialogue with the companion arguing; it turns idle
        // after 3 s, and further NextCharacterState calls keep it idle.
        Assert.Equal(CharacterState.Arguing, ai.state);
        Engine.Run(3);
        Assert.Equal(CharacterState.Idle, ai.state);
        ai.NextCharacterState();
        Assert.Equal(CharacterState.Idle, ai.state);
    }

    [Fact]
    public void IdleCompanionWalksItsWaypointsInALoopAndShoutsPastStepThree()
    {
        StartAtStep(4);
        var ai = GameHost.Find("Companion").GetComponent<CharacterAI>();
        ai.state = CharacterState.Idle;
        // Setting the last waypoint and a destination already reached makes the next step wrap
        // round to the start of the loop.
        ai.waypoint = ai.waypoints.Length - 1;
        ai.avatar.agent.destination = ai.avatar.transform.position;
        Engine.Run(0.5);
        Assert.Contains(ai.waypoint, new[] { 0, 1 });
        Engine.Run(30);
        // Past step three, an idle companion shouts one of its lines within 30 s.
        Assert.Contains(UIController.instance.speechBubble.message.text, ai.shouts);
    }

    [Fact]
    public void FogClearsAndCargoButtonsOfferOnlyLevelsAboveTheVehicles()
    {
        GameHost.Start();
        GameHost.Find("Fog").SendMessage("ClearFog");
        Engine.Frame(0.1f);
        Assert.Null(GameHost.Find("Fog"));
        // Only cargo levels above the vehicles' level show an unlock button: level 1 hidden, 2 and
        // 3 shown.
        var unlocks = Enumerable.Range(1, 3).Select(l => GameHost.Find("CargoLevel" + l).transform.Find("Unlock").gameObject.activeSelf);
        Assert.Equal(new[] { false, true, true }, unlocks);
    }
}
