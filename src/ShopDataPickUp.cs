/*
 * Pick-up shop asset with localized content, upgrade coin costs, max and reached levels, duration
 * and value arrays, and an integer distanceAndMaxItem map.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataPickUp", fileName = "PickUp.asset")]
public class ShopDataPickUp : AbsItemShop
{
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

	public long[] quanityCoinUpgrade;

	public int maxLevel;

	public int levelReached;

	public float[] duration;

	public float[] value;

	public IntIntDictionary distanceAndMaxItem;
}
