/*
 * Time helpers for countdowns: the seconds between two moments, and a number of seconds shown
 * as hh:mm:ss.
 */
using System;

public static class TimeManager
{
    public static float CaculateTime(DateTime from, DateTime to)
    {
        return (float)(to - from).TotalSeconds;
    }

    public static string ShowTime(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        long hours = seconds / 3600;
        long minutes = (seconds % 3600) / 60;
        long second = seconds % 60;
        return string.Format(StringHelper.TIME_FORMAT_FULL, hours, minutes, second);
    }
}
