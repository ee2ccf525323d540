// Stand-in for the phone's local notifications: nothing is shown; scheduling and cancelling are logged.
using UnityEngine;

public static class LocalNotification
{
    public enum AndroidSmallIcon
    {
        Chest
    }

    public static void SendNotification(int id, int delaySeconds, string title, string message, AndroidSmallIcon smallIcon,
        Texture2D largeIcon, string channel, bool sound, bool vibrate)
    {
        Debug.Log($"Notification scheduled: \"{title}\" in {delaySeconds} s");
    }

    public static void CancelAllNotifications()
    {
        Debug.Log("Notifications cancelled");
    }
}
