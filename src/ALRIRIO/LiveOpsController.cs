using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// The live-ops events of the three slots, fetched from the live-ops server, and the player's rank.
    /// </summary>
    public class LiveOpsController : MonoBehaviour
    {
        public static LiveOpsController instance;

        public LiveOpsEvent currentEvent1;
        public LiveOpsEvent currentEvent2;
        public LiveOpsEvent currentEvent3;
        public int currentEventSlot;
        public int currentRank;
        public int apiVersion = 1;

        public void StartLiveOpsEvent(int slot) { throw new NotImplementedException(); }
        public void PostScore() { throw new NotImplementedException(); }
    }
}
