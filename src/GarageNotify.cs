/*
 * Counts garage-tab notifications for the selected vehicle and reports the total through
 * OnChangeStateNotify. A tracked coin balance adds one for each of armor, extra gun and machine
 * gun whose price at the current upgrade level fits the balance. A tracked diamond balance adds
 * one when the vehicle after the selected one in list order is unlocked by player level and
 * affordable in gems. The total ranges from 0 to 4 when each type appears once in typeShows.
 */
using System;
using UnityEngine;

public class GarageNotify : BaseNotify
{
	protected override void UpdateAllData()
	{
		int idVehicleSelect = dataController.UserProfile.dataPlayer.idVehicleSelect;
		// HASH_ID_VEHICLE turns the selected vehicle id into its position in listDataVehicle,
		// which both branches below use.
		int indexVehicle = DataConfig.HASH_ID_VEHICLE[idVehicleSelect];
		int notifyCount = 0;
		for (int i = 0; i < typeShows.Length; i++)
		{
			long quantitySimpleData = dataController.UserProfile.GetQuantitySimpleData(typeShows[i]);
			if (typeShows[i] == USER_DATA_SIMPLE.GOLD_COIN)
			{
				ShopDataVehicle shopDataVehicle = dataController.dataInput.listDataVehicle[indexVehicle];
				VehicleInventory dataVehicle = dataController.UserProfile.GetDataVehicle(idVehicleSelect);
				int levelUpgrade = dataVehicle.levelAmor;
				// A level equal to the price array length means the upgrade is maxed. With 5
				// prices and levelAmor 5, nothing is counted, and the index stays in range.
				if (levelUpgrade < shopDataVehicle.quantityCoinUpgradeArmor.Length)
				{
					int priceArmor = shopDataVehicle.quantityCoinUpgradeArmor[levelUpgrade];
					if (priceArmor <= quantitySimpleData)
					{
						notifyCount++;
					}
				}
				levelUpgrade = dataVehicle.levelExtraGun;
				if (levelUpgrade < shopDataVehicle.quantityCoinUpgradeExtraGun.Length)
				{
					int priceExtraGun = shopDataVehicle.quantityCoinUpgradeExtraGun[levelUpgrade];
					if (priceExtraGun <= quantitySimpleData)
					{
						notifyCount++;
					}
				}
				levelUpgrade = dataVehicle.levelMachineGun;
				if (levelUpgrade < shopDataVehicle.quantityCoinUpgradeMachineGun.Length)
				{
					int priceMachineGun = shopDataVehicle.quantityCoinUpgradeMachineGun[levelUpgrade];
					if (priceMachineGun <= quantitySimpleData)
					{
						notifyCount++;
					}
				}
			}
			else if (typeShows[i] == USER_DATA_SIMPLE.DIAMOND)
			{
				// The last vehicle in the list has no successor, so the diamond branch then adds
				// nothing.
				int indexNextVehicle = indexVehicle + 1;
				if (indexNextVehicle < dataController.dataInput.listDataVehicle.Count)
				{
					ShopDataVehicle nextShopDataVehicle = dataController.dataInput.listDataVehicle[indexNextVehicle];
					int level = dataController.UserProfile.dataPlayer.level;
					if (level >= nextShopDataVehicle.levelUnlock && quantitySimpleData >= nextShopDataVehicle.PriceCarGem)
					{
						notifyCount++;
					}
				}
			}
		}
		if (OnChangeStateNotify != null)
		{
			OnChangeStateNotify(notifyCount);
		}
	}
}
