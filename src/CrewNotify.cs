using System.Collections.Generic;
using UnityEngine;

public class CrewNotify : BaseNotify
{
	protected override void UpdateAllData()
	{
		int num = 0;
		long quantitySimpleData;
		for (int i = 0; i < typeShows.Length; i++)
		{
			quantitySimpleData = dataController.UserProfile.GetQuantitySimpleData(typeShows[i]);
			if (typeShows[i] == USER_DATA_SIMPLE.GOLD_CASH)
			{
				if (quantitySimpleData >= 50L)
				{
					num++;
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
						if (!(dataDrone.GetCurrentRank == dataDrone.rankMax))
						{
							int level = dataDrone.level;
							long num2 = shopDataDrone.quantityCoinUpgrade[level];
							if (num2 <= quantitySimpleData)
							{
								num++;
							}
						}
					}
				}
			}
		}
		if (OnChangeStateNotify != null)
		{
			OnChangeStateNotify(num);
		}
	}
}
