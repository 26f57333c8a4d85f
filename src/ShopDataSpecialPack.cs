/*
 * Special pack asset that adds a coin bonus chosen by player level and a localized description. It
 * also holds extra SpecialPackInfor entries whose package indexes count as this pack's own.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataSpeacialPack", fileName = "Speacial_Pack_1.asset")]
public class ShopDataSpecialPack : ShopDataBasePack
{
	public bool isOneTimeOffer;

	public List<SpecialPackInfor> specialPackInfor;

	public int[] listCoinBonus;

	public Avatar_index_Special avatarSpecial;

	public bool IsHaveBonus
	{
		get
		{
			return listCoinBonus.Length > 0;
		}
	}

	public int AmountCoinBonus
	{
		get
		{
			if (!IsHaveBonus)
			{
				return 0;
			}
			// Levels start at 1 and cap at the end of the list: with [100, 200, 300], level 2
			// gives 200 and level 7 gives 300.
			return listCoinBonus[Mathf.Min(DataController.instance.UserProfile.dataPlayer.level, listCoinBonus.Length) - 1];
		}
	}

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

	public override bool IsOwnThisIdPackage(int idPackage)
	{
		if (packageStringIndex == idPackage)
		{
			return true;
		}
		for (int i = 0; i < specialPackInfor.Count; i++)
		{
			if (specialPackInfor[i].packageStringIndex == idPackage)
			{
				return true;
			}
		}
		return false;
	}
}
