/*
 * Base shop item asset: an id, gold and diamond prices, and a name localized from
 * keyLocalizationName.
 */
using UnityEngine;

public class AbsItemShop : ScriptableObject
{
	public int id;

	public string nameItem
	{
		get
		{
			return Localization.Get(keyLocalizationName.ToString());
		}
		private set
		{
		}
	}

	public KeyLocalizationConfig keyLocalizationName;

	public int priceGold;

	public int priceDiamond;
}
