/*
 * The local notification texts of each notification type; PushNotificationManager picks one.
 */
using System;

[Serializable]
public class NotifyDictionary : SerializableDictionary<TypeNotify, ListDataPushNotification> { }
