/*
 * Renders one leaderboard row into a text label; data, rank and highlighted must be set before
 * UpdateUI is called.
 */
using UnityEngine;
using TMPro;

namespace ALRIRIO{
    public class LiveOpsLeaderboardEntryUI : MonoBehaviour
    {
        public LiveOpsLeaderboardEntry data;
        public TextMeshProUGUI score;

        public int rank = 1;
        public bool highlighted;

        public void UpdateUI(){
            string scoreString = "<color=#aacc00>Rank " + rank + " > </color> <b>" + data.value;
            // Highlighting puts asterisks before the line and enlarges all the text that follows
            // to 125%.
            if (highlighted){
                scoreString = "***<size=125%>" + scoreString;
            }
            score.text = scoreString;
        }
    }
}
