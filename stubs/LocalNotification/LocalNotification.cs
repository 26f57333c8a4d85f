// Stand-in for the LocalNotification plugin (device notifications): writes each request (id, fire
// time, title, message) to the log.
using System;
using UnityEngine;

public static class LocalNotification
{
    public static void SendNotification(int id, TimeSpan delay, string title, string message, Color bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon)
    {
        Debug.Log(string.Format("LocalNotification: #{0} at {1:yyyy-MM-dd HH:mm:ss} (in {2}): \"{3}\" - \"{4}\" (sound {5}, vibrate {6}, lights {7}, icon {8})",
            id, DateTime.Now + delay, delay, title, message, sound, vibrate, lights, bigIcon));
    }

    public static void ClearNotifications()
    {
        Debug.Log("LocalNotification: all notifications cleared");
    }
}
