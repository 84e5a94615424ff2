using System;
using PreviewLabs;

public static class IOSLocalNotification
{
    public static void InitNotification()
    {
    }

    public static void NotificationMessage(string id, string title, string message, DateTime newDate, bool isRepeatDay)
    {
        if (!string.IsNullOrEmpty(id))
        {
            bool isFuture = newDate > UnbiasedTime.Instance.Now();
        }
    }

    public static void CleanAllLoaclNotification()
    {
        ClearNotification();
    }

    public static void CancelLoaclNotificationById(string id)
    {
    }

    public static void ClearNotification()
    {
    }

    public static void FirstRun()
    {
        ClearNotification();
        InitNotification();
    }
}
