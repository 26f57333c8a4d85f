/*
 * Adds bool, long and int-list storage on top of Unity's PlayerPrefs. A bool is stored as 1 or 0,
 * a long is split across two int keys with _lowBits and _highBits suffixes, and a list is joined
 * into one colon-separated string.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PlayerPrefsX
{
	private const char CHARACTER_SEPERATE = ':';

	public static void SetBool(string name, bool booleanValue)
	{
		PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
	}

	public static bool GetBool(string name)
	{
		// A missing key reads as 0, so this overload returns false for it.
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static bool GetBool(string name, bool defaultValue)
	{
		if (PlayerPrefs.HasKey(name))
		{
			return GetBool(name);
		}
		return defaultValue;
	}

	public static long GetLong(string key, long defaultValue)
	{
		SplitLong(defaultValue, out var lowBits, out var highBits);
		lowBits = PlayerPrefs.GetInt(key + "_lowBits", lowBits);
		highBits = PlayerPrefs.GetInt(key + "_highBits", highBits);
		// Each half is cast to uint first to stop sign extension; otherwise a negative lowBits
		// would set all 32 high bits when ORed in.
		ulong bits = (uint)highBits;
		bits <<= 32;
		return (long)(bits | (uint)lowBits);
	}

	public static long GetLong(string key)
	{
		int lowBits = PlayerPrefs.GetInt(key + "_lowBits");
		int highBits = PlayerPrefs.GetInt(key + "_highBits");
		ulong bits = (uint)highBits;
		bits <<= 32;
		return (long)(bits | (uint)lowBits);
	}

	private static void SplitLong(long input, out int lowBits, out int highBits)
	{
		// Example: 5,000,000,000 splits into highBits 1 and lowBits 705,032,704, while -1 gives -1
		// for both halves and recombines to -1.
		lowBits = (int)(uint)input;
		highBits = (int)(uint)(input >> 32);
	}

	public static void SetLong(string key, long value)
	{
		SplitLong(value, out var lowBits, out var highBits);
		PlayerPrefs.SetInt(key + "_lowBits", lowBits);
		PlayerPrefs.SetInt(key + "_highBits", highBits);
	}

	public static void SetList(string key, List<int> values)
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < values.Count; i++)
		{
			if (i != 0)
			{
				stringBuilder.Append(CHARACTER_SEPERATE);
			}
			stringBuilder.Append(values[i]);
		}
		PlayerPrefs.SetString(key, stringBuilder.ToString());
		// Only SetList forces a Save here; the other setters leave writing to disk to PlayerPrefs.
		PlayerPrefs.Save();
	}

	public static List<int> GetList(string key, string defaultValue)
	{
		string saved = PlayerPrefs.GetString(key, defaultValue);
		// A list saved with no elements, or a missing key with an empty default, comes back as
		// null rather than as an empty list.
		if (string.IsNullOrEmpty(saved))
		{
			return null;
		}
		string[] parts = saved.Split(CHARACTER_SEPERATE);
		List<int> list = new List<int>(parts.Length);
		for (int i = 0; i < parts.Length; i++)
		{
			// int.Parse throws FormatException if any part is not an integer.
			list.Add(int.Parse(parts[i]));
		}
		return list;
	}
}
