using System;
using UnityEngine;

public class GarageNotify : BaseNotify
{
	protected override void UpdateAllData()
	{
		int idVehicleSelect = dataController.UserProfile.dataPlayer.idVehicleSelect;
		int num = DataConfig.HASH_ID_VEHICLE[idVehicleSelect];
		int num2 = 0;
		for (int i = 0; i < typeShows.Length; i++)
		{
			long quantitySimpleData = dataController.UserProfile.GetQuantitySimpleData(typeShows[i]);
			if (typeShows[i] == USER_DATA_SIMPLE.GOLD_COIN)
			{
				ShopDataVehicle shopDataVehicle = dataController.dataInput.listDataVehicle[num];
				VehicleInventory dataVehicle = dataController.UserProfile.GetDataVehicle(idVehicleSelect);
				int levelArmor = dataVehicle.levelAmor;
				if (levelArmor < shopDataVehicle.quantityCoinUpgradeArmor.Length)
				{
					int num3 = shopDataVehicle.quantityCoinUpgradeArmor[levelArmor];
					if (num3 <= quantitySimpleData)
					{
						num2++;
					}
				}
				levelArmor = dataVehicle.levelExtraGun;
				if (levelArmor < shopDataVehicle.quantityCoinUpgradeExtraGun.Length)
				{
					int num4 = shopDataVehicle.quantityCoinUpgradeExtraGun[levelArmor];
					if (num4 <= quantitySimpleData)
					{
						num2++;
					}
				}
				levelArmor = dataVehicle.levelMachineGun;
				if (levelArmor < shopDataVehicle.quantityCoinUpgradeMachineGun.Length)
				{
					int num5 = shopDataVehicle.quantityCoinUpgradeMachineGun[levelArmor];
					if (num5 <= quantitySimpleData)
					{
						num2++;
					}
				}
			}
			else if (typeShows[i] == USER_DATA_SIMPLE.DIAMOND)
			{
				int num6 = num + 1;
				if (num6 < dataController.dataInput.listDataVehicle.Count)
				{
					ShopDataVehicle shopDataVehicle2 = dataController.dataInput.listDataVehicle[num6];
					int level = dataController.UserProfile.dataPlayer.level;
					if (level >= shopDataVehicle2.levelUnlock && quantitySimpleData >= shopDataVehicle2.PriceCarGem)
					{
						num2++;
					}
				}
			}
		}
		if (OnChangeStateNotify != null)
		{
			OnChangeStateNotify(num2);
		}
	}
}
