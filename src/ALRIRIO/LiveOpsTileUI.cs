/*
 * Keeps one live-ops tile's title text current by polling once per second from a coroutine started
 * in Start. Each pass reads the event for liveOpsSlot from LiveOpsController. It then shows a
 * countdown to the event's start or end, a prompt to update, or a waiting message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace ALRIRIO
{
    public class LiveOpsTileUI : MonoBehaviour
    {
        public LiveOpsEvent lopsEvent;
        public TextMeshProUGUI title;
        public int liveOpsSlot;

        private void Start()
        {
            StartCoroutine(UpdateUI());
        }

        private IEnumerator UpdateUI()
        {
            while (true)
            {
                // Slots 1 to 3 map to the controller's three current events; any other value
                // leaves lopsEvent as it was.
                switch (liveOpsSlot)
                {
                    case 1:
                        lopsEvent = LiveOpsController.instance.currentEvent1;
                        break;
                    case 2:
                        lopsEvent = LiveOpsController.instance.currentEvent2;
                        break;
                    case 3:
                        lopsEvent = LiveOpsController.instance.currentEvent3;
                        break;
                    default: break;
                }

                if (lopsEvent != null)
                {
                    // The remote value defaults to the local apiVersion, so a missing key passes
                    // this check. With a local version of 3 and a remote one of 4, the tile asks
                    // the player to update.
                    if (LiveOpsController.instance.apiVersion >= RemoteSettings.GetInt("feature_api_version", LiveOpsController.instance.apiVersion))
                    {
                        if (lopsEvent.GetTimeUntilEventStart() > 0)
                        {
                            title.text = lopsEvent.title + "<br>Starts in " + Numberify.GetSecondsAsHMS(lopsEvent.GetTimeUntilEventStart());
                        }
                        else if (lopsEvent.GetTimeUntilEventEnd() > 0)
                        {
                            title.text = lopsEvent.title + "<br>Ends in " + Numberify.GetSecondsAsHMS(lopsEvent.GetTimeUntilEventEnd());
                        }
                        else
                        {
                            title.text = "New event starting soon";
                        }
                    }
                    else
                    {
                        title.text = "Update the game to participate in Events!";
                    }
                }
                else
                {
                    title.text = "New event will start soon!";
                }

                // Unity stops this coroutine when the GameObject is deactivated, and Start does
                // not run again when it is reactivated.
                yield return new WaitForSeconds(1);
            }
        }
    }
}
