// Stand-in for the device's local notification service (a notification plug-in): it keeps the
// channels made, the notifications scheduled and the ids cancelled, for the host to read, and
// prints to the debug log what it schedules and what a cancel removes.
using System;
using System.Collections.Generic;

namespace PartaGames.Android
{
    public static class LocalNotificationUnity
    {
        public class Notification
        {
            public DateTime when;
            public int id;
        }

        public static readonly List<string> channels = new List<string>();
        public static readonly List<Notification> scheduled = new List<Notification>();
        public static readonly List<int> cancelled = new List<int>();

        public static void CreateChannel(string id, string name, string description)
        {
            if (!channels.Contains(id)) channels.Add(id);
        }

        public static void SendNotification(string channelId, string title, string description, DateTime when, int id)
        {
            scheduled.RemoveAll(n => n.id == id);
            scheduled.Add(new Notification { when = when, id = id });
            UnityEngine.Debug.Log("notification " + id + " scheduled in " + Math.Round((when - DateTime.Now).TotalSeconds) + " s: " + title + ": " + description);
        }

        public static void CancelNotification(int id)
        {
            if (scheduled.RemoveAll(n => n.id == id) > 0) UnityEngine.Debug.Log("notification " + id + " cancelled");
            cancelled.Add(id);
        }
    }
}
