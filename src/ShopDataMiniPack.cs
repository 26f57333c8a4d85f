/*
 * Small pack asset whose fuel amount depends on player level; other reward types use amounts[0].
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataMiniPack", fileName = "MiniPackShop_1.asset")]
public class ShopDataMiniPack : ShopDataBasePack
{
	public Avatar_Index_Mini avatarMini;

	public override int GetAmount()
	{
		int result = 0;
		if (idGoodRewardType == TypeGift.FUEL)
		{
			int level = DataController.instance.UserProfile.dataPlayer.level;
			// Example with amounts [10, 20, 30]: level 2 gives 20, and level 3 or higher gives 30.
			if (amounts.Length <= level)
			{
				result = amounts[amounts.Length - 1];
			}
			else
			{
				result = amounts[level - 1];
			}
		}
		else
		{
			result = amounts[0];
		}
		return result;
	}
}
