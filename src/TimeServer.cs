/*
 * Exposes the device's local clock as CurrentTime on a Singleton<TimeServer> instance.
 */
using System;
using UnityEngine;

public class TimeServer : Singleton<TimeServer>
{
    public DateTime CurrentTime
    {
        get
        {
            return DateTime.Now;
        }
    }
}
