/*
 * General helpers: big numbers shortened with the k/m/b suffixes of StringHelper (12000 shows
 * as "12k", 1500 as "1.5k"), a random element of a list, a null check over a data list, and a
 * run time rounded to whole seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Utils
{
    private const long THOUSAND = 1000;
    private const long MILLION = 1000000;
    private const long BILLION = 1000000000;

    /// <summary>
    /// The value is split into whole units plus one truncated tenth. For 1500, the unit is 1000,
    /// whole is 1 and tenth is 500*10/1000 = 5, which gives "1.5k". Because the tenth is cut off
    /// rather than rounded, 1990 gives "1.9k". The tenth is dropped when it is 0 or when whole
    /// reaches 100, so 123456 gives "123k".
    /// </summary>
    public static string RoundBigNumber(long value)
    {
        long unit;
        string suffix;
        if (!GetUnit(value, out unit, out suffix))
        {
            return value.ToString();
        }

        long whole = value / unit;
        long tenth = (value % unit) * 10 / unit;
        if (tenth != 0 && whole < 100)
        {
            // In C#, % keeps the sign of the dividend, so -1500 gives a tenth of -5. The minus
            // sign is already carried by whole, so the result is "-1.5k".
            if (tenth < 0)
            {
                tenth = -tenth;
            }
            return string.Format("{0}.{1}{2}", whole, tenth, suffix);
        }
        return whole.ToString() + suffix;
    }

    /// <summary>
    /// Builds the same text as the overload above, but in buffer. The buffer is cleared first so
    /// that no earlier content stays in front.
    /// </summary>
    public static string RoundBigNumber(FastString buffer, long value)
    {
        buffer.Clear();

        long unit;
        string suffix;
        if (!GetUnit(value, out unit, out suffix))
        {
            buffer.Append(value);
            return buffer.ToString();
        }

        long whole = value / unit;
        long tenth = (value % unit) * 10 / unit;
        buffer.Append(whole);
        if (tenth != 0 && whole < 100)
        {
            buffer.Append(".").Append((int)(tenth < 0 ? -tenth : tenth));
        }
        buffer.Append(suffix);
        return buffer.ToString();
    }

    /// <summary>
    /// Picks the largest unit not above the absolute value, so negative numbers get the same suffix
    /// as positive ones. Below 1000 it returns false with a unit of 1.
    /// </summary>
    private static bool GetUnit(long value, out long unit, out string suffix)
    {
        long abs = value < 0 ? -value : value;
        if (abs >= BILLION)
        {
            unit = BILLION;
            suffix = StringHelper.STRING_BILLION;
            return true;
        }
        if (abs >= MILLION)
        {
            unit = MILLION;
            suffix = StringHelper.STRING_MILLION;
            return true;
        }
        if (abs >= THOUSAND)
        {
            unit = THOUSAND;
            suffix = StringHelper.STRING_THOUSAND;
            return true;
        }
        unit = 1;
        suffix = string.Empty;
        return false;
    }

    public static T GetRandom<T>(IList<T> list)
    {
        // The int overload of Random.Range excludes its max, so the index runs from 0 to Count -
        // 1.
        return list[Random.Range(0, list.Count)];
    }

    public static bool CheckHaveItemNull<T>(IEnumerable<T> items)
    {
        if (items == null)
        {
            return true;
        }
        foreach (T item in items)
        {
            if (item == null)
            {
                return true;
            }
            Object unityObject = item as Object;
            // A destroyed Unity object still has a live reference, but its overloaded == reports
            // null. The ReferenceEquals test stops plain non-Unity items, for which the cast gives
            // null, from being counted.
            if (ReferenceEquals(unityObject, null) == false && unityObject == null)
            {
                return true;
            }
        }
        return false;
    }

    public static int RoundTimeSession(float seconds)
    {
        // Mathf.RoundToInt sends a .5 to the even neighbour, so 2.5 gives 2 and 3.5 gives 4.
        return Mathf.RoundToInt(seconds);
    }
}
