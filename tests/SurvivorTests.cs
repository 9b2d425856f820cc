/*
 * Tests survivor super powers and the coins achievement. Energize taps Iffy's card and confirms,
 * PastFirstMission completes the first coin mission and its popup, and Card is the coins
 * achievement whose progress and stars are read after adding coins. Pause and resume are broadcast
 * to check saving and local notification reminders.
 */
using ALRIRIO;
using PartaGames.Android;
using UnityEngine;
using Xunit;

public class SurvivorTests
{
    static PlayerController Player => PlayerController.instance;
    static Character Iffy => ALRIRIO.CharacterController.instance.GetCharacter("iffy");
    static AchievementUI Card => GameHost.Find("CoinsAchievement").GetComponent<AchievementUI>();

    /// <summary>The first mission (collect 100 coins) done, so that its tutorial step is behind.</summary>
    static void PastFirstMission()
    {
        // 100 coins complete mission 1, and the tap on its popup takes the tutorial step.
        Player.AddCoins(100, 0);
        GameHost.Click("missionComplete");
    }

    static void Energize()
    {
        GameHost.Click("IffyCard");
        GameHost.Click("DialogueButton1");
    }

    [Fact]
    public void CardShowsAFoundSurvivorsPowerAndMarksOneNotFound()
    {
        GameHost.Start();
        Assert.Equal("Tap Boost", GameHost.Find("IffyCard").GetComponent<SuperPowerUI>().title.text);
        Assert.Equal("READY!", GameHost.Find("IffyCard").GetComponent<SuperPowerUI>().timer.text);
        var jenny = GameHost.Find("JennyCard").GetComponent<SuperPowerUI>();
        // A survivor not found yet shows a dash instead of a timer and no power name.
        Assert.Equal("-", jenny.timer.text);
        Assert.Equal("Survivor not found yet.", jenny.title.text);
    }

    [Fact]
    public void EnergizedPowerRunsItsLifetimeThenItsCooldownAndCannotBeUsedMeanwhile()
    {
        GameHost.Start();
        var card = GameHost.Find("IffyCard").GetComponent<SuperPowerUI>();
        Energize();
        Assert.Contains("superpower_used iffy", AnalyticsController.instance.events);
        Assert.True(SuperPowerController.instance.IsSuperPowerActive(SuperPowerType.TapBoost));
        // Right after energizing, under a minute of active time is shown.
        Assert.StartsWith("ACTIVE<br>0:00:5", card.timer.text);

        // After 60 s the power is off and the cooldown shows just under ten minutes; a tap
        // meanwhile opens no dialogue.
        Engine.Run(60);
        Assert.False(SuperPowerController.instance.IsSuperPowerActive(SuperPowerType.TapBoost));
        Assert.StartsWith("0:09:5", card.timer.text);
        GameHost.Click("IffyCard");
        Assert.Null(GameHost.Find("DialoguePanel"));

        // Another 600 s end the cooldown.
        Engine.Run(600);
        Assert.Equal("READY!", card.timer.text);
    }

    [Fact]
    public void ProgressCountsOnlyPastStepNineAndEachTierGivesItsStarAndRewards()
    {
        GameHost.Start();
        PastFirstMission();
        // Before step ten, coins add nothing to the achievement.
        Assert.Equal(0, Card.data.progress);

        Player.data.currentStepInt = 10;
        // 99 coins leave the first tier of 100 short; one more gives the first star and 1 gem.
        Player.AddCoins(99, 0);
        Assert.Equal(0, Card.data.stars);
        Player.AddCoins(1, 0);
        Assert.Equal(1, Card.data.stars);
        Assert.Equal(1, Player.GetGems());
        // The popup, the first child of MasterCanvas, hides after about four seconds and is
        // destroyed within ten.
        var popup = GameHost.Find("MasterCanvas").transform.GetChild(0).gameObject;
        Assert.Equal("100/100", popup.GetComponent<AchievementUI>().progressText.text);
        Engine.Run(4.1);
        Assert.False(popup.activeSelf);
        Engine.Run(6);
        Assert.True(popup == null);

        // 490 more coins give the second star and 2 gems; 2000 more give the third star and 5
        // gems, completing the card.
        Player.AddCoins(490, 0);
        Assert.Equal(2, Card.data.stars);
        Assert.Equal(1 + 2, Player.GetGems());
        Player.AddCoins(2000, 0);
        Assert.Equal(1 + 2 + 5, Player.GetGems());
        Assert.Equal("COMPLETE!", Card.progressText.text);
    }

    [Fact]
    public void SavedAchievementKeepsItsProgressAndStarsOnTheNextStart()
    {
        GameHost.Start();
        PastFirstMission();
        Player.data.currentStepInt = 10;
        Player.AddCoins(100, 0);
        Player.AddCoins(40, 0);
        Engine.Broadcast("OnApplicationPause", true);
        // Restarting on the saved folder keeps one star and the progress toward the next tier.
        GameHost.Start(GameHost.SaveDir);
        Assert.Equal(1, Card.data.stars);
        Assert.Equal("50/500", Card.progressText.text);
    }

    [Fact]
    public void PauseRemindsOfEachCoolingPowerAndResumeCancelsTheReminders()
    {
        GameHost.Start();
        Energize();
        // Clears earlier cancellations, so only those of this pause and resume are checked.
        LocalNotificationUnity.cancelled.Clear();
        Engine.Broadcast("OnApplicationPause", true);
        var reminder = Assert.Single(LocalNotificationUnity.scheduled);
        Assert.Equal(100, reminder.id);
        // Pausing schedules one reminder, id 100, for when Iffy's power is ready again: 60 s
        // active plus the 600 s cooldown put it 655 to 660 s away.
        Assert.InRange((reminder.when - System.DateTime.Now).TotalSeconds, 655, 660);

        Engine.Broadcast("OnApplicationPause", false);
        Assert.Empty(LocalNotificationUnity.scheduled);
        // Resuming cancels the reminder, and the ids are cancelled in exactly this order, ending
        // with 100.
        Assert.Equal(new[] { 0, 7, 1, 4, 3, 6, 2, 5, 8, 100 }, LocalNotificationUnity.cancelled);
    }
}
