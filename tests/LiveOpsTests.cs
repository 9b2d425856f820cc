/*
 * Tests the live-ops event slots against a LiveOpsServer that serves a JSON file. StartWithServer
 * writes the events, points Scenes.LiveOpsServerUrl at the server, starts the game and runs three
 * seconds so the events arrive. Dispose clears the URL and stops the server after each test, and
 * is also called inside tests to switch servers or to make the server unreachable.
 */
using System;
using System.IO;
using ALRIRIO;
using LiveOps;
using UnityEngine;
using Xunit;

public class LiveOpsTests : IDisposable
{
    LiveOpsServer server;
    static LiveOpsController LiveOps => LiveOpsController.instance;

    /// <summary>
    /// Times are offsets in seconds from now: slot 1 began an hour ago and ends in 24 hours, slot 2
    /// starts in two hours. Only spring has a leaderboard, with scores 500 and 120.
    /// </summary>
    const string Events = "{\"events\": {"
        + "\"1\": {\"id\": \"spring\", \"title\": \"Spring Fishing\", \"description\": \"Catch fish\", \"start_time\": \"-3600\", \"end_time\": \"+86400\"},"
        + "\"2\": {\"id\": \"summer\", \"title\": \"Summer Cup\", \"description\": \"Build\", \"start_time\": \"+7200\", \"end_time\": \"+90000\"}},"
        + "\"leaderboards\": {\"spring\": [{\"value\": 500, \"nick\": \"Ann\"}, {\"value\": 120, \"nick\": \"Bob\"}]}}";

    void StartWithServer(string events = Events, string remoteSettings = "{}")
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, events);
        server = LiveOpsServer.Start(file);
        Scenes.LiveOpsServerUrl = server.Url;
        GameHost.Start(remoteSettings: remoteSettings);
        Engine.Run(3);
    }

    public void Dispose()
    {
        Scenes.LiveOpsServerUrl = "";
        server?.Dispose();
    }

    /// <summary>The event view of slot 1, refreshed with the player's score at 150 and the answer read.</summary>
    LiveOpsUI RefreshedView()
    {
        StartWithServer();
        var view = GameHost.Find("EventView").GetComponent<LiveOpsUI>();
        view.StartLiveOpsEvent(1);
        // A score of 150 falls between 500 and 120, so the player ranks 2nd.
        PlayerController.instance.data.liveOpsScore1 = 150;
        view.Refresh();
        // Two seconds let the leaderboard answer from the server be read.
        Engine.Run(2);
        return view;
    }

    static string Tile(int slot) => GameHost.Find("EventTile" + slot).GetComponent<LiveOpsTileUI>().title.text;

    [Fact]
    public void TilesShowTheirOwnSlotsTimesAndTheEmptySlotText()
    {
        StartWithServer();
        // The 86400 s left show as 23:59:.. once a moment has passed, and slot 2's 7200 s show as
        // 1:59:...
        Assert.StartsWith("Spring Fishing<br>Ends in 23:59:", Tile(1));
        Assert.StartsWith("Summer Cup<br>Starts in 1:59:", Tile(2));
        // Slot 3 has no event in the file, so it shows the empty-slot text.
        Assert.Equal("New event will start soon!", Tile(3));
    }

    [Fact]
    public void EndedEventsAndBadTimesShowANewEventComingAndANewerApiAsksForAnUpdate()
    {
        StartWithServer("{\"events\": {\"1\": {\"id\": \"a\", \"title\": \"Old\", \"start_time\": \"-7200\", \"end_time\": \"-3600\"},"
            + "\"2\": {\"id\": \"b\", \"title\": \"Bad\", \"start_time\": \"-7200\", \"end_time\": \"next week\"}}}");
        // An event whose end is past and one whose end_time cannot be read both show this
        // coming-event text, which differs from the empty-slot text.
        Assert.Equal("New event starting soon", Tile(1));
        Assert.Equal("New event starting soon", Tile(2));
        Dispose();

        // A remote feature_api_version of 2 makes the same events ask for a game update.
        StartWithServer(remoteSettings: "{\"feature_api_version\": 2}");
        Assert.Equal("Update the game to participate in Events!", Tile(1));
    }

    [Fact]
    public void EventViewShowsTheSlotAndRefreshRanksThePlayerAmongTheOtherScores()
    {
        StartWithServer();
        var view = GameHost.Find("EventView").GetComponent<LiveOpsUI>();
        view.StartLiveOpsEvent(1);
        Assert.Equal("Spring Fishing", view.title.text);
        Assert.False(view.connectingOverlay.activeSelf);

        PlayerController.instance.data.liveOpsScore1 = 150;
        view.Refresh();
        Engine.Run(2);
        // Rank and texts are read after a second Refresh, made once the two seconds for the answer
        // have run.
        view.Refresh();
        Assert.Equal(2, LiveOps.currentRank);
        Assert.Equal("2<br>RANKING", view.ranking.text);
        Assert.Equal("150<br>SCORE", view.score.text);
    }

    [Fact]
    public void RefreshShowsTheLeaderboardRowsBestFirstWithThePlayersMarkedAndReplacesEarlierRows()
    {
        // A second Refresh after the one in RefreshedView must replace the rows, not add to them,
        // so three rows remain.
        RefreshedView().Refresh();
        Engine.Run(2);

        var rows = new System.Collections.Generic.List<string>();
        foreach (Transform row in LiveOps.leaderboardContainer) rows.Add(row.GetComponent<LiveOpsLeaderboardEntryUI>().score.text);
        // The player's row is marked with *** and a larger size.
        Assert.Equal(new[] {
            "<color=#aacc00>Rank 1 > </color> <b>500",
            "***<size=125%><color=#aacc00>Rank 2 > </color> <b>150",
            "<color=#aacc00>Rank 3 > </color> <b>120" }, rows);
    }

    [Fact]
    public void PrizeTiersMarkThePlayersTierHideZeroRewardsAndOpenASurvivorsDetails()
    {
        RefreshedView();
        var tier2 = GameHost.Find("PrizeTier2").GetComponent<LiveOpsPrizeUI>();
        // Tier 2 holds the player's rank 2 and is highlighted, while tier 1 keeps the plain RANK
        // label.
        Assert.Equal("3<br><size=70%>YOUR RANK", tier2.tier.text);
        Assert.True(tier2.highLight.enabled);
        Assert.Equal("1<br><size=70%>RANK", GameHost.Find("PrizeTier1").GetComponent<LiveOpsPrizeUI>().tier.text);
        // This tier's idle token icon is hidden, as for a reward of zero.
        Assert.False(tier2.idleToken1Icon.gameObject.activeSelf);
        Assert.Equal("2", tier2.card1Count.text);

        // Opening details for card 1 fills the character view with that survivor's name and shows
        // it.
        tier2.ShowCharacterDetails(1);
        Assert.Equal("Jenny", UIController.instance.characterTitle.text);
        Assert.True(UIController.instance.characterDetailsView.activeSelf);
    }

    [Fact]
    public void UnreachableServerLeavesTheSlotsEmptyAndTheGameGoesOn()
    {
        StartWithServer();
        // Stopping the server and then pointing the URL at its old address makes the next start
        // fail to reach it.
        Dispose();
        Scenes.LiveOpsServerUrl = server.Url;
        GameHost.Start();
        Engine.Run(3);
        // No event is kept and slot 1 shows the empty-slot text, yet coins still count as usual.
        Assert.Null(LiveOps.currentEvent1);
        Assert.Equal("New event will start soon!", Tile(1));
        PlayerController.instance.AddCoins(30, 0);
        Assert.Equal("30<br><size=50%>[5/sec]", GameHost.Text("CoinCounter"));
    }
}
