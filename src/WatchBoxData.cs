/*
 * Watch box reward table. Each WatchBoxReward rolls a quantity between quantityMin and quantityMax
 * inclusive, scales it by a per-level factor as JobBasicReward does, and reports fuel as diamonds
 * when the player has unlimited energy.
 */
using System;
using UnityEngine;

[Serializable]
public struct WatchBoxReward
{
	public TypeGift typeReward;

	public int quantityMin;

	public int quantityMax;

	public float[] factorFollowLevel;

	public TypeGift TypeReward
	{
		get
		{
			if (DataController.instance.UserProfile.dataPlayer.isUnlimitedEnergy && typeReward == TypeGift.FUEL)
			{
				return TypeGift.DIAMOND;
			}
			return typeReward;
		}
	}

	public int Quantity
	{
		get
		{
			if (factorFollowLevel.Length == 0)
			{
				// Random.Range with ints excludes its upper bound, hence the +1; every read of
				// Quantity rolls again.
				return UnityEngine.Random.Range(quantityMin, quantityMax + 1);
			}
			int level = DataController.instance.UserProfile.dataPlayer.level;
			if (level >= factorFollowLevel.Length)
			{
				return (int)(UnityEngine.Random.Range(quantityMin, quantityMax + 1) * Math.Round(factorFollowLevel[factorFollowLevel.Length - 1], 1));
			}
			// Example: min 5 and max 10 with a factor of 1.5 at level 1; a roll of 7 gives 10.5,
			// which is truncated to 10.
			return (int)(UnityEngine.Random.Range(quantityMin, quantityMax + 1) * Math.Round(factorFollowLevel[level - 1], 1));
		}
	}
}
[CreateAssetMenu(menuName = "DataShop/DataWatchBox", fileName = "DataWatchBox.asset")]
public class WatchBoxData : ScriptableObject
{
	public WatchBoxReward[] listReward;
}
