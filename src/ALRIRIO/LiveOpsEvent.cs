/*
 * Holds one timed event read from JSON through JsonUtility. ProcessData must run after
 * CreateFromJSON, because the timing checks read only the DateTime fields, which it parses from
 * the start_time and end_time strings.
 */
using UnityEngine;
using System;

namespace ALRIRIO{
    [Serializable]
    public class LiveOpsEvent
    {
        public string id;
        public string title;
        public string description;
        public string start_time;
        public string end_time;

        /// <summary>
        /// Filled only by ProcessData from the string fields above; until then both hold
        /// DateTime.MinValue.
        /// </summary>
        public DateTime startTime;
        public DateTime endTime;

        public LiveOpsEvent()
        {

        }

        public static LiveOpsEvent CreateFromJSON(string jsonString){
            return JsonUtility.FromJson<LiveOpsEvent>(jsonString);
        }

        /// <summary>
        /// TryParse writes DateTime.MinValue for a null or unparsable string, so a bad end_time
        /// makes the event read as already ended.
        /// </summary>
        public void ProcessData(){
            DateTime.TryParse(start_time, out startTime);
            DateTime.TryParse(end_time, out endTime);
        }

        public double GetTimeUntilEventEnd(){
            TimeSpan span = endTime.Subtract(DateTime.Now);
            return span.TotalSeconds;
        }

        public double GetTimeUntilEventStart(){
            TimeSpan span = startTime.Subtract(DateTime.Now);
            return span.TotalSeconds;
        }

        /// <summary>
        /// Active only strictly between start and end: a start 10 s ago gives -10 and an end in 50
        /// s gives 50, so this returns true.
        /// </summary>
        public bool IsActive(){
            if (GetTimeUntilEventEnd() <= 0){return false;}
            if (GetTimeUntilEventStart() >= 0){return false;}

            return true;
        }
    }
}
