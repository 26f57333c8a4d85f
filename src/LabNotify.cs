/*
 * Counts lab-tab notifications and reports them through OnChangeStateNotify. With a tracked coin
 * balance, each unlocked pickup that still has an upgrade left and whose price fits the balance
 * adds one. Other tracked types add nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class LabNotify : BaseNotify
{
	protected override void UpdateAllData()
	{
		int notifyCount = 0;
		long quantitySimpleData;
		for (int i = 0; i < typeShows.Length; i++)
		{
			quantitySimpleData = dataController.UserProfile.GetQuantitySimpleData(typeShows[i]);
			if (typeShows[i] == USER_DATA_SIMPLE.GOLD_COIN)
			{
				List<ShopDataPickUp> listDataPickUp = dataController.dataInput.listDataPickUp;
				foreach (ShopDataPickUp shopDataPickUp in listDataPickUp)
				{
					if (dataController.UserProfile.IsThisPickUpUnlocked(shopDataPickUp.id))
					{
						PickupInventory dataPickUp = dataController.UserProfile.GetDataPickUp(shopDataPickUp.id);
						// A level equal to the price array length means fully upgraded. Below
						// that, the level indexes the price, so level 1 reads
						// quanityCoinUpgrade[1].
						if (dataPickUp.level != shopDataPickUp.quanityCoinUpgrade.Length)
						{
							int level = dataPickUp.level;
							long upgradePrice = shopDataPickUp.quanityCoinUpgrade[level];
							if (upgradePrice <= quantitySimpleData)
							{
								notifyCount++;
							}
						}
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
