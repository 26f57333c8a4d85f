/*
 * Boss helpers: run an action once a condition holds (as a coroutine), run an action after a
 * delay without the caller owning a coroutine, order boss patterns by their HP threshold from
 * high to low, and find the point at a distance from an origin along a direction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Helper
{
    public static IEnumerator StartAction(Action action, Func<bool> condition)
    {
        while (!condition())
        {
            yield return null;
        }
        action();
    }

    /// <summary>
    /// The delay runs on the persistent DataController, so it goes on while the caller is pooled
    /// or disabled; it is dropped only when the object the action belongs to was destroyed.
    /// </summary>
    public static void StartActionNotUseCorutines(Action action, float delay)
    {
        CoroutineUtil.After(DataController.instance, delay, () =>
        {
            UnityEngine.Object owner = action.Target as UnityEngine.Object;
            if (!ReferenceEquals(owner, null) && owner == null)
            {
                return;
            }
            action();
        });
    }

    public static List<HPInPattern> SelectionSortPattern(List<HPInPattern> list)
    {
        for (int i = 0; i < list.Count - 1; i++)
        {
            int indexMax = i;
            for (int j = i + 1; j < list.Count; j++)
            {
                if (list[j].HP > list[indexMax].HP)
                {
                    indexMax = j;
                }
            }
            if (indexMax != i)
            {
                HPInPattern temp = list[i];
                list[i] = list[indexMax];
                list[indexMax] = temp;
            }
        }
        return list;
    }

    public static Vector3 GetPointDistanceFromObject(float distance, Vector2 direction, Vector3 origin)
    {
        Vector2 offset = direction.normalized * distance;
        return new Vector3(origin.x + offset.x, origin.y + offset.y, origin.z);
    }
}
