/*
 * Schedules local reminder notifications when the app pauses. Other components add TimePushNotify
 * entries during their own pause handling. ApplicationPause then clears pending notifications,
 * adds morning and evening slots, sorts and thins the list, and sends one notification per
 * remaining entry with a random message for its type, and empties the list. Entries added after
 * it runs are not scheduled in that pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PushNotificationManager : MonoBehaviour
{
    public List<TimePushNotify> timePushNotifies;
    public static PushNotificationManager instance { get; set; }
    
    private NotifyDictionary listDataNotifies;
    public void Init()
    {
        instance = this;
        listDataNotifies = DataController.instance.dataInput.listDataNotifies;
        timePushNotifies = new List<TimePushNotify>();
    }

    public void AddPushCommond()
    {
        // Adds ten days of slots near 8:00 and ten near 19:00, counted from now.
        DateTime timePush = GetTimePushComond(DateTime.Now, 8);

        for (int i = 0; i < 10; i++)
        {
            timePushNotifies.Add(new TimePushNotify(TypeNotify.common, timePush));
            timePush = timePush.AddDays(1);
        }
        
        timePush = GetTimePushComond(DateTime.Now, 19);

        for (int i = 0; i < 10; i++)
        {
            timePushNotifies.Add(new TimePushNotify(TypeNotify.common, timePush));
            timePush = timePush.AddDays(1);
        }
    }

    public void ReOrderTimePush()
    {
        timePushNotifies.Sort();
        DateTime timeOriginal;
        int stepHourSpacePush = 0;
        for (int i = 0; i < timePushNotifies.Count; i++)
        {
            timeOriginal = timePushNotifies[i].timePush;
            //force time push at range 1h
            if (i > 0)
            {
                if ((timeOriginal - timePushNotifies[i - 1].timePush).TotalMinutes < 60)
                {
                    timePushNotifies[i].timePush = timePushNotifies[i - 1].timePush.AddMinutes(60);
                }
            }
            //limit number push notify by day
            if (i % 3 == 0 && i != 0)
            {
                // From index 3 on, every third entry needs a growing gap from the entry before it:
                // 8 hours at index 3, 16 at 6, 24 at 9. Indexes count the entries that remain,
                // because each removal shifts later entries down.
                stepHourSpacePush = 8 * (i / 3);
            }
            else
            {
                stepHourSpacePush = 0;
            }

            // Keeps only times from 07:00 to 22:59, judged on timeOriginal, the value read before the
            // one-hour shift.
            if (timeOriginal.Hour < 7 || timeOriginal.Hour > 22 
                             ||  (i != 0 && (timePushNotifies[i].timePush - timePushNotifies[i - 1].timePush).TotalHours <
                                 stepHourSpacePush))
            {
                timePushNotifies.RemoveAt(i);
                i--;
                continue;
            }
        }
    }

    /// <summary>
    /// Moves forward by whole hours and keeps the minutes: at 14:25, asking for 19 gives 19:25
    /// today and asking for 8 gives 08:25 tomorrow.
    /// </summary>
    public DateTime GetTimePushComond(DateTime timePush, int timeWant)
    {
        if (timePush.Hour < timeWant)
        {
            timePush = timePush.AddHours(timeWant - timePush.Hour);
        }
        else
        {
            timePush = timePush.AddHours(timeWant + (24 - timePush.Hour));
        }

        return timePush;
    }

    public void ApplicationPause()
    {
        // Returns before clearing or scheduling anything when the remote flag enable_noti reads
        // true.
        if(RocketRemoteConfig.GetBoolConfig(StringHelper.REMOVE_NOTI)) return;
        
        LocalNotification.ClearNotifications();
        AddPushCommond();
        ReOrderTimePush();
        
        int length;
        DataPushNotification dataNotify;
        TypeNotify typeNotify;
        for (int i = 0; i < timePushNotifies.Count; i++)
        {
            typeNotify = timePushNotifies[i].typeNotify;
            length = listDataNotifies[typeNotify].notifies.Length;
            // Random.Range with int bounds excludes the maximum, so the index is valid as long as
            // the type has at least one message.
            dataNotify = listDataNotifies[typeNotify].notifies[UnityEngine.Random.Range(0, length)];

            // Ids are 1234 plus the position, so each run reuses the same ids; the delay is
            // measured from this moment.
            LocalNotification.SendNotification(1234 + i, timePushNotifies[i].timePush - DateTime.Now, dataNotify.title,
                dataNotify.message, new Color(0, 0.6f, 1), true, true, true, "app_icon");
        }	 
        timePushNotifies.Clear();
    }
}

public class TimePushNotify: IComparable<TimePushNotify>
{
    public TypeNotify typeNotify;
    public DateTime timePush;

    public TimePushNotify(TypeNotify typeNotify, DateTime timePush)
    {
        this.typeNotify = typeNotify;
        this.timePush = timePush;
    }
    
    public int CompareTo(TimePushNotify timePushNotify)
    {
        return Comparer<DateTime>.Default.Compare(timePush, timePushNotify.timePush);
    }
}
