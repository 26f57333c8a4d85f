/*
 * Vehicle shop asset holding upgrade coin costs for three guns and armor, gem costs to unlock guns
 * and skins, unlock settings, scoring factors, a distanceAndSpeed map and a localized description.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "DataShop/DataVehicle", fileName = "Vehicle.asset")]
public class ShopDataVehicle : AbsItemShop
{
	[HeaderAttribute("Update Vehicle")]
	public int[] quantityCoinUpgradeMachineGun;

	public int[] quantityCoinUpgradeExtraGun;

	public int[] quantityCoinUpgradeAdvanceGun;

	public int[] quantityCoinUpgradeArmor;

	[Header("Unlock Gun")]
	public int sideGunUnlockCostGem;

	public int AdvanceGunUnlockCostGem;

	[Header("Unlock Vehicle")]
	public int levelUnlock;

	public TypeUnlockVehicle typeUnlock;

	public int indexStringPackageNonConsume;

	[Header("Car Skin")]
	public int[] listQuantityGemUnlockSkin;

	[Header("Infor bullet of Vehicle")]
	public float distanceTimeShoot;

	[Header("Factor Score Game")]
	public float factorPointDistance;

	public float factorPointDestroyEnemy;

	public int factorCashValue;

	[Header("Speed in game when player passed this distance")]
	public IntFloatDictionary distanceAndSpeed;

	/// <summary>
	/// Returns the diamond price inherited from AbsItemShop; there is no separate gem price field.
	/// </summary>
	public int PriceCarGem
	{
		get
		{
			return priceDiamond;
		}
	}

	public string description
	{
		get
		{
			return Localization.Get(keyLocalizationDescription.ToString());
		}
		private set
		{
		}
	}

	public KeyLocalizationConfig keyLocalizationDescription;
}
