/*
 * Tests the mission list and tutorial flow: each row named MissionN holds a mission's data and its
 * UI. Send drives progress by calling a cheat method on the Cheats object with an amount, then
 * running one frame. Completing the first mission (100 coins) shows a popup, and tapping it or
 * waiting twenty seconds takes the tutorial step and activates the next mission.
 */
using ALRIRIO;
using UnityEngine;
using Xunit;

public class MissionTests
{
    static PlayerController Player => PlayerController.instance;
    static MissionDataUI Row(int n) => GameHost.Find("Mission" + n).GetComponent<MissionDataUI>();

    static void Send(string method, double amount)
    {
        // SendMessage passes the amount to the named cheat method; the frame after it lets the UI
        // update.
        GameHost.Find("Cheats").SendMessage(method, amount);
        Engine.Frame(0.1f);
    }

    [Fact]
    public void ListShowsEachMissionWithItsStatusAndTheActiveOnesProgressAndReward()
    {
        GameHost.Start();
        Assert.Equal("Collect 100 coins", Row(1).missionUI.title.text);
        Assert.True(Row(1).missionUI.statusActive.gameObject.activeSelf);
        Assert.Equal("0/100", Row(1).missionUI.progressText.text);
        Assert.Equal("50", Row(1).missionUI.rewardText.text);
        // Missions not yet active show the off status and hide their progress.
        Assert.True(Row(2).missionUI.statusOff.gameObject.activeSelf);
        Assert.False(Row(2).missionUI.progress.gameObject.activeSelf);
    }

    [Fact]
    public void ProgressOfTheActiveMissionsTypeAddsUpAndOtherTypesAreIgnored()
    {
        GameHost.Start();
        // Wood does not count toward a coin mission.
        Send("AddWood", 10);
        Assert.Equal(0, Row(1).data.progress);
        Send("AddCoins", 60);
        Assert.Equal("60/100", Row(1).missionUI.progressText.text);
        Assert.False(Row(1).data.completed);
    }

    [Fact]
    public void CompletionShowsThePopupGivesTheRewardStoresTheStepAndUnlocksUnits()
    {
        GameHost.Start();
        // Reaching 100 completes mission 1: the 50-coin reward makes 150, the step becomes 1,
        // analytics log both events, and Harbor1 is unlocked.
        Send("AddCoins", 100);
        Assert.Equal("Yay, you just completed the Collect 100 coins mission!<br>Reward: <sprite=1> 50", GameHost.Text("Text"));
        Assert.Equal(150, Player.GetCoins(0));
        Assert.Equal(1, Player.data.currentStepInt);
        Assert.Contains("mission_completed m1", AnalyticsController.instance.events);
        Assert.Contains("tutorial_step step1 step1 True", AnalyticsController.instance.events);
        Assert.NotNull(GameController.instance.gameState.GetUnitById("Harbor1"));
        Assert.True(GameHost.Find("Harbor1").activeSelf);
    }

    [Fact]
    public void TappingThePopupRunsTheDialogueMovesTheCameraAndActivatesTheNextMission()
    {
        GameHost.Start();
        Send("AddCoins", 100);
        // Tapping the popup starts the dialogue, removes the popup and activates mission 2 at
        // once; the camera arrives after three seconds.
        GameHost.Click("missionComplete");
        Assert.Equal("Look, a harbor!", GameHost.Text("DialogueText"));
        Assert.Same(Row(2).data, MissionController.instance.activeMission);
        Assert.Null(GameHost.Find("missionComplete"));
        Engine.Run(3);
        Assert.Equal(new Vector3(5, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void PopupCompletesTheStepByItselfAfterTwentySecondsAndNeverTwice()
    {
        GameHost.Start();
        Send("AddCoins", 100);
        // At 19.5 s mission 1 is still active; by 20.5 s the popup has completed the step by
        // itself.
        Engine.Run(19.5);
        Assert.Same(Row(1).data, MissionController.instance.activeMission);
        Engine.Run(1);
        Assert.Same(Row(2).data, MissionController.instance.activeMission);

        // A late tap and a direct call must not complete mission 2's step as well.
        GameHost.Click("missionComplete");
        MissionController.instance.CompleteMissionStep();
        Assert.Same(Row(2).data, MissionController.instance.activeMission);
        Assert.False(Row(2).completeMissionStepTaken);
    }

    [Fact]
    public void MissionsCompleteFromWhatTheIslandAndTheGameStateAlreadyHold()
    {
        GameHost.Start();
        // Coins set on the island directly, with no coin event, still complete mission 1 once any
        // progress is sent.
        Player.data.GetIsland(0).coins = 100;
        Send("AddWood", 1);
        Assert.True(Row(1).data.completed);
        GameHost.Click("missionComplete");

        // Mission 2 completes from the game state as it stands, and its reward adds 3 cards to
        // iffy.
        int cards = ALRIRIO.CharacterController.instance.GetCharacter("iffy").cardsCollected;
        Send("AddWood", 1);
        Assert.True(Row(2).data.completed);
        Assert.Equal(cards + 3, ALRIRIO.CharacterController.instance.GetCharacter("iffy").cardsCollected);
    }

    [Fact]
    public void CompletedMissionIsNotActivatedAgain()
    {
        GameHost.Start();
        Send("AddCoins", 100);
        GameHost.Click("missionComplete");
        // Activating a completed row leaves it inactive, and mission 2 stays active.
        Row(1).Activate();
        Assert.False(Row(1).data.active);
        Assert.Same(Row(2).data, MissionController.instance.activeMission);
    }

    [Fact]
    public void PointerWaitsForItsTargetTakesItsSizeAndGoesWhenAnotherMissionStarts()
    {
        GameHost.Start();
        var pointer = GameHost.Find("HarborPointer");
        // The pointer keeps scale one until mission 1 completes, has scale 3 half a second later,
        // and is removed when mission 2 starts.
        Assert.Equal(Vector3.one, pointer.transform.localScale);
        Send("AddCoins", 100);
        Engine.Run(0.5);
        Assert.Equal(new Vector3(3, 3, 3), pointer.transform.localScale);
        GameHost.Click("missionComplete");
        Assert.Null(GameHost.Find("HarborPointer"));
    }
}
