/*
 * Shop item asset adding an unlock type and an integer package index to AbsItemShop.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataGunSet", fileName = "GunSet_1.asset")]
public class ShopDataGunSet : AbsItemShop
{
	public TypeUnlockVehicle typeUnlock;

	public int indexStringPackageNonConsume;
}
