/*
 * Hands out one cached WaitForSeconds per duration, so coroutines that wait the same time again
 * and again allocate nothing new.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Yielders
{
    private static Dictionary<float, WaitForSeconds> timeInterval = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds Get(float seconds)
    {
        WaitForSeconds wait;
        if (!timeInterval.TryGetValue(seconds, out wait))
        {
            wait = new WaitForSeconds(seconds);
            timeInterval.Add(seconds, wait);
        }
        return wait;
    }
}
