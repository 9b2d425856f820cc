/*
 * Fills the event screen from the shared LiveOpsController and PlayerController singletons.
 * UpdateUI uses currentEventSlot to pick one of three events and its matching player score. It
 * writes the title, description, countdown, end time and score labels, then the ranking, and hides
 * the connecting overlay. StartLiveOpsEvent and Refresh first have the controller act, then redraw
 * at once.
 */
using UnityEngine;
using TMPro;

namespace ALRIRIO{
    public class LiveOpsUI : MonoBehaviour
    {
        public TextMeshProUGUI title;
        public TextMeshProUGUI description;
        public TextMeshProUGUI startTime;
        public TextMeshProUGUI endTime;
        public TextMeshProUGUI timeLeft;
        public TextMeshProUGUI ranking;
        public TextMeshProUGUI score;
        public TextMeshProUGUI eventInfoButton;

        public GameObject connectingOverlay;

        public void UpdateUI(){
            // A slot outside 1 to 3 leaves the event labels unchanged, but the ranking is still
            // written and the overlay still hidden.
            switch(LiveOpsController.instance.currentEventSlot){
                case 1:
                    title.text = LiveOpsController.instance.currentEvent1.title;
                    description.text = LiveOpsController.instance.currentEvent1.description;
                    // The countdown is the end time minus the local clock in seconds: an end 3700
                    // s away passes 3700, and an end already past passes a negative number.
                    timeLeft.text = Numberify.GetSecondsAsHMS((LiveOpsController.instance.currentEvent1.endTime - System.DateTime.Now).TotalSeconds)+"<br><size=50%>EVENT ENDS IN";
                    // The format leaves month and day unpadded and uses a 24-hour clock.
                    endTime.text = (LiveOpsController.instance.currentEvent1.endTime.ToLocalTime()).ToString("yyyy-M-d HH:mm");

                    score.text = PlayerController.instance.data.liveOpsScore1.ToString() + "<br>SCORE";

                    // The rank is the same currentRank in every slot; only the score field differs
                    // between the cases.
                    eventInfoButton.text = "RANK: "+LiveOpsController.instance.currentRank.ToString()+"<br>SCORE: "+PlayerController.instance.data.liveOpsScore1.ToString()+"<br><size=75%>TAP TO VIEW";

                break;
                case 2:
                    title.text = LiveOpsController.instance.currentEvent2.title;
                    description.text = LiveOpsController.instance.currentEvent2.description;
                    timeLeft.text = Numberify.GetSecondsAsHMS((LiveOpsController.instance.currentEvent2.endTime - System.DateTime.Now).TotalSeconds)+"<br><size=50%>EVENT ENDS IN";
                    endTime.text = (LiveOpsController.instance.currentEvent2.endTime.ToLocalTime()).ToString("yyyy-M-d HH:mm");

                    score.text = PlayerController.instance.data.liveOpsScore2.ToString() + "<br>SCORE";
                    eventInfoButton.text = "RANK: "+LiveOpsController.instance.currentRank.ToString()+"<br>SCORE: "+PlayerController.instance.data.liveOpsScore2.ToString()+"<br><size=75%>TAP TO VIEW";
                break;
                case 3:
                    title.text = LiveOpsController.instance.currentEvent3.title;
                    description.text = LiveOpsController.instance.currentEvent3.description;
                    timeLeft.text = Numberify.GetSecondsAsHMS((LiveOpsController.instance.currentEvent3.endTime - System.DateTime.Now).TotalSeconds)+"<br><size=50%>EVENT ENDS IN";
                    endTime.text = (LiveOpsController.instance.currentEvent3.endTime.ToLocalTime()).ToString("yyyy-M-d HH:mm");

                    score.text = PlayerController.instance.data.liveOpsScore3.ToString() + "<br>SCORE";
                    eventInfoButton.text = "RANK: "+LiveOpsController.instance.currentRank.ToString()+"<br>SCORE: "+PlayerController.instance.data.liveOpsScore3.ToString()+"<br><size=75%>TAP TO VIEW";
                break;
            }

            ranking.text = LiveOpsController.instance.currentRank.ToString() + "<br>RANKING";

            connectingOverlay.gameObject.SetActive(false);
        }

        /// <summary>
        /// Passes the type through unchanged, then redraws from whatever the controller holds once
        /// StartLiveOpsEvent returns.
        /// </summary>
        public void StartLiveOpsEvent(int type){
            LiveOpsController.instance.StartLiveOpsEvent(type);
            UpdateUI();
        }

        /// <summary>
        /// Posts the score through the controller, then redraws from the rank and event data it
        /// holds on return.
        /// </summary>
        public void Refresh(){
            LiveOpsController.instance.PostScore();
            UpdateUI();
        }
    }
}
