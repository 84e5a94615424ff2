// Stand-in for Unity's mobile notifications package on Android (com.unity.mobile.notifications,
// Unity.Notifications.Android), the device's notification system. Nothing is shown or delivered here: the centre
// keeps the channels registered and the notifications scheduled on them, by id, until they are cancelled. As on a
// device, a notification sent to a channel that was never registered is not scheduled.

namespace Unity.Notifications.Android
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public enum Importance { None = 0, Low = 2, Default = 3, High = 4 }

    public struct AndroidNotificationChannel
    {
        public AndroidNotificationChannel(string id, string name, string description, Importance importance)
        {
            Id = id;
            Name = name;
            Description = description;
            Importance = importance;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }
    }

    public struct AndroidNotification
    {
        public AndroidNotification(string title, string text, DateTime fireTime)
        {
            Title = title;
            Text = text;
            FireTime = fireTime;
            RepeatInterval = null;
        }

        public AndroidNotification(string title, string text, DateTime fireTime, TimeSpan repeatInterval)
            : this(title, text, fireTime)
        {
            RepeatInterval = repeatInterval;
        }

        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
        public TimeSpan? RepeatInterval { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        static readonly Dictionary<string, AndroidNotificationChannel> channels = new Dictionary<string, AndroidNotificationChannel>();
        static readonly Dictionary<int, AndroidNotification> scheduled = new Dictionary<int, AndroidNotification>();

        // What the device holds scheduled, by id, for a test to read.
        internal static IReadOnlyDictionary<int, AndroidNotification> Scheduled => scheduled;

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel) => channels[channel.Id] = channel;

        // A notification sent again under its id replaces the one scheduled.
        public static void SendNotificationWithExplicitID(AndroidNotification notification, string channelId, int id)
        {
            if (channelId == null || !channels.ContainsKey(channelId))
            {
                Debug.LogError("Notification channel " + channelId + " is not registered: notification " + id + " not scheduled");
                return;
            }
            scheduled[id] = notification;
        }

        public static void CancelNotification(int id) => scheduled.Remove(id);

        public static void CancelAllNotifications() => scheduled.Clear();
    }
}
