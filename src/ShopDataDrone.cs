/*
 * Drone shop asset holding bullet speed, fire rate, per-level arrays for damage, upgrade coin cost
 * and duration, and localized content text.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataDrone", fileName = "Drone.asset")]
public class ShopDataDrone : AbsItemShop
{
	public float speedBullet;

	public float fireRate;

	public float[] damageOverLevel;

	public string content
	{
		get
		{
			return Localization.Get(keyLocalizationContent.ToString());
		}
		private set
		{
		}
	}

	public KeyLocalizationConfig keyLocalizationContent;

	public int maxRank;

	public long[] quantityCoinUpgrade;

	public float[] listDurationOverLevel;

	public float GetDuration(int level)
	{
		// Levels start at 1, so level 1 reads listDurationOverLevel[0].
		return listDurationOverLevel[level - 1];
	}

	public virtual void OnValidate()
	{
		// The three per-level arrays must stay the same length; Unity calls OnValidate in the
		// editor, where a mismatch logs an error listing each length.
		if (damageOverLevel.Length != quantityCoinUpgrade.Length || damageOverLevel.Length != listDurationOverLevel.Length)
		{
			Debug.LogErrorFormat(this, "damageOverLevel = {0}, quantityCoinUpgrade = {1}, listDurationOverLevel = {2}", new object[3]
			{
				damageOverLevel.Length,
				quantityCoinUpgrade.Length,
				listDurationOverLevel.Length
			});
		}
	}
}
