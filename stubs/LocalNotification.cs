// Stand-in for the phone's local notifications: nothing is shown; the scheduled notifications are kept in a list and logged.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum AndroidSmallIcon
    {
        Chest
    }

    public sealed record Notification(int Id, int DelaySeconds, string Title, string Message);

    // Host API: the notifications scheduled and not cancelled.
    public static readonly List<Notification> Scheduled = new List<Notification>();

    public static void SendNotification(int id, int delaySeconds, string title, string message, AndroidSmallIcon smallIcon,
        Texture2D largeIcon, string channel, bool sound, bool vibrate)
    {
        Scheduled.Add(new Notification(id, delaySeconds, title, message));
        Debug.Log($"Notification scheduled: \"{title}\" in {delaySeconds} s");
    }

    public static void CancelAllNotifications()
    {
        Scheduled.Clear();
        Debug.Log("Notifications cancelled");
    }
}
