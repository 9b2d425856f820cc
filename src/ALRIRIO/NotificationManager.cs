/*
 * Schedules and cancels Android local notifications through LocalNotificationUnity on one default
 * channel. Initialize creates that channel, which Android 8 and later need before a notification
 * posted to it can appear. SendNotificationInSeconds schedules a notification under an id the
 * caller picks. CancelNotifications cancels the ids 0 to 8, then ids from 100 upward for some
 * characters.
 */
using System.Collections.Generic;
using UnityEngine;
using PartaGames.Android;
using System;

namespace ALRIRIO
{
    public class NotificationManager
    {
        private const string CHANNEL_ID_DEFAULT = "empires_default_channel_id";
        private const string CHANNEL_ID_LOW_PRIORITY = "empires_low_priority_channel_id";
        private const string CHANNEL_ID_CUSTOM_SOUND = "empires_custom_sound_channel_id";

        public void Initialize()
        {
            LocalNotificationUnity.CreateChannel(CHANNEL_ID_DEFAULT, "Default", "Empires Default Channel");
        }

        public void SendNotificationInSeconds(int id, string title, string description, double seconds)
        {
            // The fire time is local DateTime.Now plus the offset, so seconds = 3600 fires one
            // hour after the call.
            LocalNotificationUnity.SendNotification(CHANNEL_ID_DEFAULT, title, description, DateTime.Now.AddSeconds(seconds), id);
        }

        public void CancelNotifications()
        {
            LocalNotificationUnity.CancelNotification(0);
            LocalNotificationUnity.CancelNotification(7);
            LocalNotificationUnity.CancelNotification(1);
            LocalNotificationUnity.CancelNotification(4);
            LocalNotificationUnity.CancelNotification(3);
            LocalNotificationUnity.CancelNotification(6);
            LocalNotificationUnity.CancelNotification(2);
            LocalNotificationUnity.CancelNotification(5);
            LocalNotificationUnity.CancelNotification(8);

            // charIndex also advances for skipped characters, so the id for a character depends on
            // its position in GetCharacters' enumeration order.
            int charIndex = 0;
            foreach (KeyValuePair<string, Character> item in CharacterController.instance.GetCharacters())
            {
                // Only characters with collected cards and a positive super-power cooldown get a
                // cancel call.
                if (item.Value.cardsCollected > 0 && item.Value.superPower.cooldown > 0)
                {
                    LocalNotificationUnity.CancelNotification(100 + charIndex);
                }
                charIndex++;
            }
        }
    }
}
