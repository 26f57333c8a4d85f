/*
 * Publish/subscribe keyed by EventID. A MonoBehaviour registers a callback for an id, and
 * PostEvent calls every callback of that id with the optional parameter. Each callback is kept
 * with the object that registered it, and callbacks of destroyed objects are dropped when the
 * event is next posted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EventDispatcherExtension
{
    private static Dictionary<EventID, List<KeyValuePair<MonoBehaviour, Action<object>>>> listeners =
        new Dictionary<EventID, List<KeyValuePair<MonoBehaviour, Action<object>>>>();

    public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
    {
        List<KeyValuePair<MonoBehaviour, Action<object>>> list;
        if (!listeners.TryGetValue(eventID, out list))
        {
            list = new List<KeyValuePair<MonoBehaviour, Action<object>>>();
            listeners.Add(eventID, list);
        }
        list.Add(new KeyValuePair<MonoBehaviour, Action<object>>(listener, callback));
    }

    public static void RemoveListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
    {
        List<KeyValuePair<MonoBehaviour, Action<object>>> list;
        if (!listeners.TryGetValue(eventID, out list))
        {
            return;
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (ReferenceEquals(list[i].Key, listener) && list[i].Value == callback)
            {
                list.RemoveAt(i);
                return;
            }
        }
    }

    public static void PostEvent(this MonoBehaviour sender, EventID eventID)
    {
        PostEvent(sender, eventID, null);
    }

    public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param)
    {
        List<KeyValuePair<MonoBehaviour, Action<object>>> list;
        if (!listeners.TryGetValue(eventID, out list))
        {
            return;
        }
        list.RemoveAll(pair => pair.Key == null);

        // A copy, so callbacks may register or remove listeners while the event runs.
        var callbacks = list.ToArray();
        for (int i = 0; i < callbacks.Length; i++)
        {
            if (callbacks[i].Key == null)
            {
                continue;
            }
            callbacks[i].Value(param);
        }
    }
}
