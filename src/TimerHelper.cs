/*
 * Converts between future local times and remaining spans using DateTime.Now. It saves a DateTime
 * in PlayerPrefs as the text of its ToBinary value, which GetTimeSave turns back with FromBinary.
 */
using System;
using UnityEngine;

public static class TimerHelper {

    public static TimeSpan GetDistWithTimeCurrent(DateTime nextTime)
    {
        // The span is negative once nextTime has passed.
        return nextTime - DateTime.Now;
    }

    public static DateTime GetNextTime(TimeSpan distTime)
    {
        return DateTime.Now + distTime;
    }

    public static void SaveTimeNext (DateTime timeSave, string keySave)
    {
        PlayerPrefs.SetString(keySave, timeSave.ToBinary().ToString());
    }

    public static DateTime GetTimeSave(string keySave)
    {
        string savedText = PlayerPrefs.GetString(keySave);
        DateTime timeSaved = DateTime.FromBinary(Int64.Parse(savedText));
        return timeSaved;
    }
}
