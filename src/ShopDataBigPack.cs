/*
 * Large pack asset adding a localized description and a big avatar index to ShopDataBasePack.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataBigPack", fileName = "BigPackShop_1.asset")]
public class ShopDataBigPack : ShopDataBasePack
{
	public string Description
	{
		get
		{
			return Localization.Get(keyLocalizationDes.ToString());
		}
		private set
		{
		}
	}

	public KeyLocalizationConfig keyLocalizationDes;

	public Avatar_index_Big avatarBig;

	public override float GetPriceFloat()
	{
		float result = 0f;
		if (idGoodRewardType == TypeGift.MAX_FUEL)
		{
			// MAX_FUEL prices step with the purchase count: after two purchases the price is
			// prices[2].
			result = prices[TimeBuyThisItem];
		}
		else
		{
			result = prices[0];
		}
		return result;
	}
}
