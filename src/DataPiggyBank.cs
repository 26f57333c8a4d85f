/*
 * Holds piggy bank settings and per-level reward multipliers for coin, diamond, fuel and gold
 * cash. Each getter returns 1.0 for an empty array and the entry at the level index otherwise. A
 * level past the end returns the last entry: with {1, 1.5, 2}, level 5 returns 2. A negative level
 * throws IndexOutOfRangeException, and a null array throws NullReferenceException.
 */
using UnityEngine;

[System.Serializable]
public class DataPiggyBank : ScriptableObject
{
	public int ID;
	public float gemValue;
	public float goldGain1Percent, gemGain1percent, fuelGain1Percent, goldCashGain1percent;
	public float[] coinRewardMultiple, diamondRewardMultiple,fuelRewardMultiple, gold_cashRewardMultiple;
	public float cooldown;
	public int levelUnlock;

	public float GetCoinMultiple(int level)
	{
		if (coinRewardMultiple.Length == 0)
			return 1.0f;
		if (level >=coinRewardMultiple.Length)
			return coinRewardMultiple[coinRewardMultiple.Length - 1];
		return coinRewardMultiple[level];
	}
	public float GetDiamondMultiple(int level)
	{
		if (diamondRewardMultiple.Length == 0)
			return 1.0f;
		if (level >= diamondRewardMultiple.Length)
			return diamondRewardMultiple[diamondRewardMultiple.Length - 1];
		return diamondRewardMultiple[level];
	}
	public float GetFuelRewardMultiple(int level)
	{
		if (fuelRewardMultiple.Length == 0)
			return 1.0f;
		if (level >= fuelRewardMultiple.Length)
			return fuelRewardMultiple[fuelRewardMultiple.Length - 1];
		return fuelRewardMultiple[level];
	}
	public float GetGoldCashRewardMultiple(int level)
	{
		if (gold_cashRewardMultiple.Length == 0)
			return 1.0f;
		if (level >= gold_cashRewardMultiple.Length)
			return gold_cashRewardMultiple[gold_cashRewardMultiple.Length - 1];
		return gold_cashRewardMultiple[level];
	}
}
