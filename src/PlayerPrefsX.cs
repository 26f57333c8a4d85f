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
		ulong num = (uint)highBits;
		num <<= 32;
		return (long)(num | (uint)lowBits);
	}

	public static long GetLong(string key)
	{
		int num = PlayerPrefs.GetInt(key + "_lowBits");
		int num2 = PlayerPrefs.GetInt(key + "_highBits");
		ulong num3 = (uint)num2;
		num3 <<= 32;
		return (long)(num3 | (uint)num);
	}

	private static void SplitLong(long input, out int lowBits, out int highBits)
	{
		lowBits = (int)(uint)input;
		highBits = (int)(uint)(input >> 32);
	}

	public static void SetLong(string key, long value)
	{
		SplitLong(value, out var lowBits, out var highBits);
		PlayerPrefs.SetInt(key + "_lowBits", lowBits);
		PlayerPrefs.SetInt(key + "_highBits", highBits);
	}

	public static void SetList(string key, List<int> array)
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < array.Count; i++)
		{
			if (i != 0)
			{
				stringBuilder.Append(':');
			}
			stringBuilder.Append(array[i]);
		}
		PlayerPrefs.SetString(key, stringBuilder.ToString());
		PlayerPrefs.Save();
	}

	public static List<int> GetList(string key, string defaultValue)
	{
		string @string = PlayerPrefs.GetString(key, defaultValue);
		if (string.IsNullOrEmpty(@string))
		{
			return null;
		}
		string[] array = @string.Split(':');
		List<int> list = new List<int>(array.Length);
		for (int i = 0; i < array.Length; i++)
		{
			list.Add(int.Parse(array[i]));
		}
		return list;
	}
}
