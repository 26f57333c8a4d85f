// Stand-in for the LocalNotification plugin (device notifications): writes each request to the log
// and keeps the scheduled notifications (id, fire time, title, message) in Scheduled.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    internal class Notification
    {
        public int Id;
        public DateTime FireTime;
        public string Title;
        public string Message;
    }

    internal static readonly List<Notification> Scheduled = new List<Notification>();

    // A notification with an id already scheduled replaces it.
    public static void SendNotification(int id, TimeSpan delay, string title, string message, Color bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon)
    {
        Scheduled.RemoveAll(n => n.Id == id);
        Notification notification = new Notification();
        notification.Id = id;
        notification.FireTime = DateTime.Now + delay;
        notification.Title = title;
        notification.Message = message;
        Scheduled.Add(notification);
        Debug.Log(string.Format("LocalNotification: #{0} at {1:yyyy-MM-dd HH:mm:ss} (in {2}): \"{3}\" - \"{4}\" (sound {5}, vibrate {6}, lights {7}, icon {8})",
            id, notification.FireTime, delay, title, message, sound, vibrate, lights, bigIcon));
    }

    public static void ClearNotifications()
    {
        Scheduled.Clear();
        Debug.Log("LocalNotification: all notifications cleared");
    }
}
