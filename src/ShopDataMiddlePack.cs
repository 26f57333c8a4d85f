/*
 * Pack asset that adds only an Avatar_Index_Middle value to ShopDataBasePack.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataMiddlePack", fileName = "MiddlePackShop_1.asset")]
public class ShopDataMiddlePack : ShopDataBasePack
{
	public Avatar_Index_Middle avatarMid;
}
