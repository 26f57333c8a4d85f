/*
 * Base asset for purchasable packs. It counts purchases in PlayerPrefManager per idPack, and
 * IsAllowShow hides a pack once that count reaches limitedAmount, or when it grants fuel to a
 * player with unlimited energy. Subclasses override amount, price and package matching.
 */
using UnityEngine;

public class ShopDataBasePack : ScriptableObject
{
	private const string TIME_BUY_PACK_ITEM = "TIME_BUY_PACK_ITEM_{0}";

	public KeyLocalizationConfig keyLocalizationPackName;

	public ShopPackId idPack;

	public TradeType tradeType;

	public GoodType goodType;

	public TypeGift idGoodRewardType;

	public IdDrone idDroneBonus;

	public ConsumType consumType;

	public int packageStringIndex;

	public int limitedAmount = -1;

	public int[] amounts;

	public float[] prices;

	public bool isSale;

	public int TimeBuyThisItem
	{
		get
		{
			// The key embeds the pack's integer id, e.g. an idPack of value 3 uses
			// "TIME_BUY_PACK_ITEM_3"; a pack never bought reads 0.
			return PlayerPrefManager.GetInt(string.Format(TIME_BUY_PACK_ITEM, (int)idPack), 0);
		}
		set
		{
			PlayerPrefManager.SetInt(string.Format(TIME_BUY_PACK_ITEM, (int)idPack), value);
		}
	}

	public string PackName
	{
		get
		{
			return Localization.Get(keyLocalizationPackName.ToString());
		}
		private set
		{
		}
	}

	public virtual int GetAmount()
	{
		return amounts[0];
	}

	public virtual float GetPriceFloat()
	{
		return prices[0];
	}

	public virtual bool IsOwnThisIdPackage(int idPackage)
	{
		return packageStringIndex == idPackage;
	}

	public virtual bool IsAllowShow()
	{
		// -1 means no limit; with limitedAmount 1, the pack is hidden after its first recorded
		// purchase.
		if (limitedAmount != -1 && TimeBuyThisItem >= limitedAmount)
		{
			return false;
		}
		if (idGoodRewardType == TypeGift.UNLIMITED_FUEL || idGoodRewardType == TypeGift.FUEL || idGoodRewardType == TypeGift.MAX_FUEL)
		{
			bool isUnlimitedEnergy = DataController.instance.UserProfile.dataPlayer.isUnlimitedEnergy;
			if (isUnlimitedEnergy)
			{
				return false;
			}
		}
		return true;
	}
}
