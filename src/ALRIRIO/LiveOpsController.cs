using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace ALRIRIO
{
    /// <summary>
    /// The live-ops events of the three slots, fetched from the live-ops server (at serverUrl, a
    /// setting) once the game is ready, and the player's rank in the current event.
    /// </summary>
    public class LiveOpsController : MonoBehaviour
    {
        public static LiveOpsController instance;

        public string serverUrl;
        /// <summary>
        /// The player's name on the leaderboards.
        /// </summary>
        public string playerNick = "Player";
        /// <summary>
        /// The row of the event view's leaderboard, and the container of the event view the rows go under.
        /// </summary>
        public LiveOpsLeaderboardEntryUI pfLiveOpsLeaderboardEntryUI;
        public Transform leaderboardContainer;

        public LiveOpsEvent currentEvent1;
        public LiveOpsEvent currentEvent2;
        public LiveOpsEvent currentEvent3;
        public int currentEventSlot;
        public int currentRank;
        public int apiVersion = 1;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            GameController.OnGameInitializedEvent += LoadEvents;
        }

        void OnDisable()
        {
            GameController.OnGameInitializedEvent -= LoadEvents;
        }

        void LoadEvents()
        {
            StartCoroutine(FetchEvents());
        }

        /// <summary>
        /// Each slot takes the server's event for it; a slot the server has none for, or an
        /// unreachable server, leaves it empty.
        /// </summary>
        IEnumerator FetchEvents()
        {
            for (int slot = 1; slot <= 3; slot++)
            {
                UnityWebRequest request = UnityWebRequest.Get(serverUrl + "/events/" + slot);
                yield return request.SendWebRequest();
                if (request.result != UnityWebRequest.Result.Success)
                {
                    continue;
                }
                LiveOpsEvent liveOpsEvent = LiveOpsEvent.CreateFromJSON(request.downloadHandler.text);
                liveOpsEvent.ProcessData();
                switch (slot)
                {
                    case 1: currentEvent1 = liveOpsEvent; break;
                    case 2: currentEvent2 = liveOpsEvent; break;
                    default: currentEvent3 = liveOpsEvent; break;
                }
            }
        }

        public void StartLiveOpsEvent(int slot)
        {
            currentEventSlot = slot;
        }

        /// <summary>
        /// Posts the player's score in the current event, reads the leaderboard back, shows its rows
        /// and takes the player's rank from it (1 is the top place), then marks the player's prize tier.
        /// </summary>
        public void PostScore()
        {
            StartCoroutine(PostScoreAndReadRank());
        }

        IEnumerator PostScoreAndReadRank()
        {
            LiveOpsEvent liveOpsEvent = GetEvent(currentEventSlot);
            if (liveOpsEvent == null)
            {
                yield break;
            }
            LiveOpsLeaderboardEntry entry = new LiveOpsLeaderboardEntry { value = GetScore(currentEventSlot), nick = playerNick };
            UnityWebRequest request = UnityWebRequest.Post(serverUrl + "/leaderboard/" + liveOpsEvent.id, JsonUtility.ToJson(entry), "application/json");
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.Log("Posting the score failed: " + request.error);
                yield break;
            }
            LiveOpsLeaderboard leaderboard = LiveOpsLeaderboard.CreateFromJSON(request.downloadHandler.text);
            ShowLeaderboard(leaderboard);
            int rank = 1;
            foreach (LiveOpsLeaderboardEntry score in leaderboard.scores)
            {
                if (score.nick != playerNick && score.value > entry.value)
                {
                    rank++;
                }
            }
            currentRank = rank;
            MarkPrizeTier();
        }

        /// <summary>
        /// One row per entry in the server's order (best first), the player's own highlighted; the
        /// rows of an earlier read are replaced.
        /// </summary>
        void ShowLeaderboard(LiveOpsLeaderboard leaderboard)
        {
            foreach (Transform row in leaderboardContainer)
            {
                Destroy(row.gameObject);
            }
            for (int i = 0; i < leaderboard.scores.Count; i++)
            {
                LiveOpsLeaderboardEntryUI row = Instantiate(pfLiveOpsLeaderboardEntryUI);
                row.transform.SetParent(leaderboardContainer, false);
                row.data = leaderboard.scores[i];
                row.rank = i + 1;
                row.highlighted = row.data.nick == playerNick;
                row.UpdateUI();
            }
        }

        /// <summary>
        /// The player's tier is the one of the lowest rank required that the player's rank reaches.
        /// </summary>
        void MarkPrizeTier()
        {
            LiveOpsPrizeUI[] tiers = FindObjectsOfType<LiveOpsPrizeUI>();
            LiveOpsPrizeUI playerTier = null;
            foreach (LiveOpsPrizeUI tier in tiers)
            {
                if (currentRank <= tier.prize.rankRequired && (playerTier == null || tier.prize.rankRequired < playerTier.prize.rankRequired))
                {
                    playerTier = tier;
                }
            }
            foreach (LiveOpsPrizeUI tier in tiers)
            {
                tier.currentTier = tier == playerTier;
                tier.highLight.enabled = false;
                tier.Initialize();
            }
        }

        LiveOpsEvent GetEvent(int slot)
        {
            return slot == 1 ? currentEvent1 : slot == 2 ? currentEvent2 : slot == 3 ? currentEvent3 : null;
        }

        double GetScore(int slot)
        {
            PlayerData data = PlayerController.instance.data;
            return slot == 1 ? data.liveOpsScore1 : slot == 2 ? data.liveOpsScore2 : data.liveOpsScore3;
        }
    }
}
