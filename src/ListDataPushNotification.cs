/*
 * Value of NotifyDictionary: the notification texts of one notification type.
 */
using System;

[Serializable]
public class ListDataPushNotification
{
    public DataPushNotification[] notifies;
}
