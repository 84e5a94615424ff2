/*
 * Schedules, cancels and clears iOS local notifications through Unity's iOS notification center,
 * and FirstRun clears delivered notifications before requesting permission.
 */
using System;
using PreviewLabs;
using Unity.Notifications.iOS;

public static class IOSLocalNotification
{
    public static void InitNotification()
    {
        // Constructing the request starts it, without registering for remote notifications; the
        // object is not kept.
        new AuthorizationRequest(AuthorizationOption.Alert | AuthorizationOption.Badge | AuthorizationOption.Sound, false);
    }

    public static void NotificationMessage(string id, string title, string message, DateTime newDate, bool isRepeatDay)
    {
        // An empty id or a time at or before UnbiasedTime's current time schedules nothing.
        if (!string.IsNullOrEmpty(id))
        {
            bool isFuture = newDate > UnbiasedTime.Instance.Now();
            if (!isFuture) return;
            // a daily one fires at the time of day; a single one at its date
            var trigger = new iOSNotificationCalendarTrigger { Hour = newDate.Hour, Minute = newDate.Minute, Second = newDate.Second, Repeats = isRepeatDay };
            // Year, month and day are set only for a one-time trigger; a repeating trigger matches
            // hour, minute and second every day.
            if (!isRepeatDay)
            {
                trigger.Year = newDate.Year;
                trigger.Month = newDate.Month;
                trigger.Day = newDate.Day;
            }
            iOSNotificationCenter.ScheduleNotification(new iOSNotification(id) { Title = title, Body = message, Trigger = trigger });
        }
    }

    /// <summary>
    /// Removes pending notifications, then those already delivered.
    /// </summary>
    public static void CleanAllLoaclNotification()
    {
        iOSNotificationCenter.RemoveAllScheduledNotifications();
        ClearNotification();
    }

    public static void CancelLoaclNotificationById(string id)
    {
        iOSNotificationCenter.RemoveScheduledNotification(id);
    }

    public static void ClearNotification()
    {
        iOSNotificationCenter.RemoveAllDeliveredNotifications();
    }

    public static void FirstRun()
    {
        // Delivered notifications are cleared before permission is requested.
        ClearNotification();
        InitNotification();
    }
}
