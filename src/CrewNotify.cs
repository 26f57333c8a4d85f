/*
 * Counts crew-tab notifications and reports the total through OnChangeStateNotify. A tracked
 * gold-cash balance that reaches the chest-opening cost adds one. A tracked coin balance adds one
 * for each unlocked drone below its max rank whose upgrade price fits the balance. Other tracked
 * types add nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrewNotify : BaseNotify
{
	protected override void UpdateAllData()
	{
		int notifyCount = 0;
		long quantitySimpleData;
		for (int i = 0; i < typeShows.Length; i++)
		{
			quantitySimpleData = dataController.UserProfile.GetQuantitySimpleData(typeShows[i]);
			if (typeShows[i] == USER_DATA_SIMPLE.GOLD_CASH)
			{
				if (quantitySimpleData >= DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST)
				{
					notifyCount++;
				}
			}
			else if (typeShows[i] == USER_DATA_SIMPLE.GOLD_COIN)
			{
				List<ShopDataDrone> listDataDrone = dataController.dataInput.listDataDrone;
				foreach (ShopDataDrone shopDataDrone in listDataDrone)
				{
					if (dataController.UserProfile.IsThisDroneUnlocked(shopDataDrone.id))
					{
						DroneInventory dataDrone = dataController.UserProfile.GetDataDrone(shopDataDrone.id);
						if (dataDrone.GetCurrentRank != dataDrone.rankMax)
						{
							int level = dataDrone.level;
							// The price array is indexed by the drone's current level, so for
							// level 2 the price read is quantityCoinUpgrade[2].
							long upgradePrice = shopDataDrone.quantityCoinUpgrade[level];
							if (upgradePrice <= quantitySimpleData)
							{
								notifyCount++;
							}
						}
					}
				}
			}
		}
		// With no subscriber the count is computed and dropped.
		if (OnChangeStateNotify != null)
		{
			OnChangeStateNotify(notifyCount);
		}
	}
}
