/*
 * In-app purchases through the app store. InitConstant registers every product id of
 * StringHelper.listPackageIdConsumable and listPackageIdNonConsumable with the price the shop
 * data gives it ("$ 4.99"), and raises OnInitDone once the store is ready. BuyProductID asks the
 * store to buy a product. When the store reports a purchase, the product is granted to the
 * profile first, then OnBoughtItemConsume or OnBoughtItemNonConsume reports the product's index
 * in its list, so the screens that listen can refresh.
 * Grants:
 * - a gem, gear, coin, fuel or special pack of the shop data that owns the product: its reward,
 *   as the gem-priced shop path grants it (UpdateReward, the bought count, the special coin bonus);
 * - a car or gun set sold in-app at that index: unlocked; "...sale" ids are the sale price of the
 *   product without "sale" and grant the same;
 * - "xmas2018", the freezer (time voyager) pack: the drone 55 pack;
 * - "crewpack01", the 3-drone pack: three drones the player lacks, in the crew's order (a rank up
 *   for each one missing when fewer are left), and the bought flag;
 * - "unlimited_fuel.." and "x2_coin" when no pack of the data owns them: unlimited fuel, double coins;
 * - the piggy upgrades: granted by PiggyUpgradeController when it hears the purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppController : MonoBehaviour
{
    /// <summary>
    /// Fills the placeholder price of each registered product from the shop data's float price, so
    /// 4.99 becomes "$ 4.99".
    /// </summary>
    private const string PRICE_FORMAT = "$ {0}";
    /// <summary>
    /// A non-consumable id ending in this suffix also matches the car or gun set sold under the id
    /// without it, so "xsale" unlocks what "x" unlocks.
    /// </summary>
    private const string SUFFIX_SALE = "sale";
    private const string PRODUCT_TIME_VOYAGER = "xmas2018";
    private const string PRODUCT_3_DRONE = "crewpack01";
    /// <summary>
    /// Matched with StartsWith, so any id beginning with this text grants unlimited fuel, but only
    /// when no pack, car, gun set or named product granted anything.
    /// </summary>
    private const string PRODUCT_UNLIMITED_FUEL = "unlimited_fuel";
    private const string PRODUCT_X2_COIN = "x2_coin";
    /// <summary>
    /// How many drones the crew pack tries to grant; fewer are granted when too few drones are
    /// locked or below their max rank.
    /// </summary>
    private const int NUMBER_DRONE_PACK = 3;

    /// <summary>
    /// Both purchase events receive the product's index in its own id list, not a pack id, and fire
    /// only after the grant has been applied to the profile.
    /// </summary>
    public Action<int> OnBoughtItemConsume;
    public Action<int> OnBoughtItemNonConsume;
    /// <summary>
    /// Raised after isInitDone is set, so handlers can already read prices through CheckPrice.
    /// </summary>
    public Action OnInitDone;

    /// <summary>
    /// isInit blocks a second store initialization while one is pending or done; isInitDone is set
    /// only when the store reports success.
    /// </summary>
    private bool isInit;
    private bool isInitDone;

    public void InitConstant()
    {
        // Repeated calls are ignored; a failed initialization clears isInit, so a later call
        // starts over.
        if (isInit)
        {
            return;
        }
        isInit = true;

        AppStore.Initialize(GetProductPrices(), OnInitialized);
    }

    public bool IsInitialized()
    {
        // Prices and purchases need both this controller's success callback and the store's own
        // initialized state.
        return isInitDone && AppStore.IsInitialized;
    }

    public string CheckPrice(string productId)
    {
        // Null, not an empty string, means no localized price: before initialization, or when the
        // store has none for this id.
        if (!IsInitialized())
        {
            return null;
        }
        string price = AppStore.GetLocalizedPrice(productId);
        if (string.IsNullOrEmpty(price))
        {
            return null;
        }
        return price;
    }

    public void BuyProductID(string productId)
    {
        // Nothing is queued: a purchase asked for before initialization is only logged and must be
        // asked for again.
        if (!IsInitialized())
        {
            Debug.Log("InAppController: store not initialized, can't buy " + productId);
            return;
        }
        AppStore.Purchase(productId, OnPurchaseResult);
    }

    private void OnInitialized(bool success)
    {
        // On failure OnInitDone is not raised and isInit returns to false, so the next
        // InitConstant call retries.
        if (!success)
        {
            Debug.Log("InAppController: store initialization failed");
            isInit = false;
            return;
        }
        isInitDone = true;
        if (OnInitDone != null)
        {
            OnInitDone();
        }
    }

    private void OnPurchaseResult(string productId, bool success)
    {
        // A purchase reported as failed grants nothing and raises no event.
        if (!success)
        {
            Debug.Log("InAppController: purchase failed " + productId);
            return;
        }

        // The consumable list is searched first, so an id present in both lists is handled as
        // consumable only.
        int index = Array.IndexOf(StringHelper.listPackageIdConsumable, productId);
        if (index >= 0)
        {
            GrantPack(index, ConsumType.CONSUMABLE);
            if (OnBoughtItemConsume != null)
            {
                OnBoughtItemConsume(index);
            }
            return;
        }

        index = Array.IndexOf(StringHelper.listPackageIdNonConsumable, productId);
        if (index >= 0)
        {
            GrantNonConsumable(productId, index);
            if (OnBoughtItemNonConsume != null)
            {
                OnBoughtItemNonConsume(index);
            }
            return;
        }

        // An id found in neither list is only logged; nothing is granted and no event fires.
        Debug.Log("InAppController: unknown product " + productId);
    }

    #region Prices
    /// <summary>
    /// Lists are added Big, Mini, Middle, then Special; AddPrice keeps the first price for an id,
    /// so an earlier list wins when two packs share a product id.
    /// </summary>
    private Dictionary<string, string> GetProductPrices()
    {
        Dictionary<string, string> prices = new Dictionary<string, string>();
        DataInputController dataInput = DataController.instance.dataInput;

        AddPackPrices(prices, dataInput.listBigPacks);
        AddPackPrices(prices, dataInput.listMiniPacks);
        AddPackPrices(prices, dataInput.listMiddlePacks);
        AddPackPrices(prices, dataInput.listSpecialPacks);

        // Each entry of a real-money special pack is registered as its own product with that
        // entry's newPrice; an entry whose id already has a price keeps the earlier one.
        for (int i = 0; i < dataInput.listSpecialPacks.Count; i++)
        {
            ShopDataSpecialPack pack = dataInput.listSpecialPacks[i];
            if (pack.tradeType != TradeType.REAL_MONEY)
            {
                continue;
            }
            for (int j = 0; j < pack.specialPackInfor.Count; j++)
            {
                string id = GetProductId(pack.consumType, pack.specialPackInfor[j].packageStringIndex);
                AddPrice(prices, id, pack.specialPackInfor[j].newPrice);
            }
        }

        // Ids that no real-money pack priced are still registered, with an empty price, so every
        // id of both lists reaches the store.
        AddAllIds(prices, StringHelper.listPackageIdConsumable);
        AddAllIds(prices, StringHelper.listPackageIdNonConsumable);
        return prices;
    }

    private void AddPackPrices<T>(Dictionary<string, string> prices, List<T> packs) where T : ShopDataBasePack
    {
        for (int i = 0; i < packs.Count; i++)
        {
            T pack = packs[i];
            if (pack.tradeType != TradeType.REAL_MONEY)
            {
                continue;
            }
            AddPrice(prices, GetProductId(pack.consumType, pack.packageStringIndex), pack.GetPriceFloat());
        }
    }

    private void AddPrice(Dictionary<string, string> prices, string productId, float price)
    {
        // A null id comes from an out-of-range index in GetProductId and is skipped, as is any id
        // already priced.
        if (productId == null || prices.ContainsKey(productId))
        {
            return;
        }
        prices.Add(productId, string.Format(PRICE_FORMAT, price));
    }

    private void AddAllIds(Dictionary<string, string> prices, string[] productIds)
    {
        for (int i = 0; i < productIds.Length; i++)
        {
            if (!prices.ContainsKey(productIds[i]))
            {
                prices.Add(productIds[i], string.Empty);
            }
        }
    }

    private string GetProductId(ConsumType consumType, int index)
    {
        // Any ConsumType other than CONSUMABLE reads the non-consumable list.
        string[] productIds = consumType == ConsumType.CONSUMABLE
            ? StringHelper.listPackageIdConsumable
            : StringHelper.listPackageIdNonConsumable;
        // Out-of-range indexes give null instead of throwing, and AddPrice skips them.
        if (index < 0 || index >= productIds.Length)
        {
            return null;
        }
        return productIds[index];
    }
    #endregion

    #region Grant
    private void GrantNonConsumable(string productId, int index)
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        int indexBase = index;
        // Example: for "carsale", indexBase becomes the index of "car"; if "car" is not in the
        // list, IndexOf gives -1.
        if (productId.EndsWith(SUFFIX_SALE))
        {
            indexBase = Array.IndexOf(StringHelper.listPackageIdNonConsumable,
                productId.Substring(0, productId.Length - SUFFIX_SALE.Length));
        }

        // The named products are checked first, but GrantPack, GrantVehicle and GrantGunSet below
        // still run for every product, since |= evaluates its right side even when isGranted is
        // already true.
        bool isGranted = false;
        if (productId == PRODUCT_TIME_VOYAGER)
        {
            userProfile.UpdateBoughtTimeVoyager();
            isGranted = true;
        }
        else if (productId == PRODUCT_3_DRONE)
        {
            GrantDronePack(NUMBER_DRONE_PACK);
            userProfile.UpdateBought3DronePack();
            isGranted = true;
        }
        else if (index == (int)PiggyInappIndex.pack_01 || index == (int)PiggyInappIndex.pack_02)
        {
            // PiggyUpgradeController upgrades the piggy bank when it hears this purchase.
            isGranted = true;
        }

        isGranted |= GrantPack(index, ConsumType.NON_CONSUMABLE);
        isGranted |= GrantVehicle(index, indexBase);
        isGranted |= GrantGunSet(index, indexBase);

        // The fuel and double-coin fallback below runs only when nothing above granted anything
        // for this product.
        if (isGranted)
        {
            return;
        }

        if (productId.StartsWith(PRODUCT_UNLIMITED_FUEL))
        {
            userProfile.UpdateReward(TypeGift.UNLIMITED_FUEL, 1);
        }
        else if (productId == PRODUCT_X2_COIN)
        {
            userProfile.UpdateReward(TypeGift.X2_COIN, 1);
        }
        else
        {
            Debug.Log("InAppController: nothing to grant for " + productId);
        }
    }

    private bool GrantPack(int index, ConsumType consumType)
    {
        DataInputController dataInput = DataController.instance.dataInput;
        // || stops at the first list that owns the index, so a product is granted from at most one
        // pack, searched Big, Mini, Middle, then Special.
        return GrantPack(dataInput.listBigPacks, index, consumType)
            || GrantPack(dataInput.listMiniPacks, index, consumType)
            || GrantPack(dataInput.listMiddlePacks, index, consumType)
            || GrantPack(dataInput.listSpecialPacks, index, consumType);
    }

    private bool GrantPack<T>(List<T> packs, int index, ConsumType consumType) where T : ShopDataBasePack
    {
        for (int i = 0; i < packs.Count; i++)
        {
            T pack = packs[i];

            if (pack.tradeType != TradeType.REAL_MONEY) continue;

            if (pack.consumType != consumType) continue;

            // Only real-money packs of the asked consume type that own this index qualify; the
            // first match in list order is granted and the search stops.
            if (!pack.IsOwnThisIdPackage(index)) continue;

            GrantPackReward(pack, index);
            return true;
        }
        return false;
    }

    private void GrantPackReward(ShopDataBasePack pack, int index)
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        DataPlayer dataPlayer = userProfile.dataPlayer;
        // For a special pack, the logged price is later replaced by the newPrice of the entry
        // whose index was bought; other packs log their own price.
        int amount = pack.GetAmount();
        float price = pack.GetPriceFloat();

        userProfile.UpdateReward(pack.idGoodRewardType, amount);
        pack.TimeBuyThisItem++;

        ShopDataSpecialPack specialPack = pack as ShopDataSpecialPack;
        if (specialPack != null)
        {
            for (int i = 0; i < specialPack.specialPackInfor.Count; i++)
            {
                if (specialPack.specialPackInfor[i].packageStringIndex == index)
                {
                    price = specialPack.specialPackInfor[i].newPrice;
                    break;
                }
            }
            // The coin bonus is granted on top of the pack's own reward, once per purchase.
            if (specialPack.IsHaveBonus)
            {
                userProfile.UpdateReward(TypeGift.COIN, specialPack.AmountCoinBonus);
            }
        }

        // Only fuel, max fuel and gear rewards get their own analytics event; the fuel events log
        // fuelMax after the reward was applied.
        switch (pack.idGoodRewardType)
        {
            case TypeGift.FUEL:
                Analystics.LogBuyFuel(dataPlayer.fuelMax);
                break;
            case TypeGift.MAX_FUEL:
                Analystics.LogUpgradeMaxFuel(dataPlayer.fuelMax);
                break;
            case TypeGift.GOLD_CASH:
                Analystics.LogEarnGear(ReasonEarnGear.inapp, amount);
                break;
        }

        // The price is truncated to an int for the log, so 4.99 is logged as 4.
        Analystics.LogIAP((int)pack.idPack,
                          (int)price,
                          dataPlayer.dayPlayGame,
                          dataPlayer.level,
                          dataPlayer.levelBoss,
                          dataPlayer.sessionTimeLatest,
                          ResultCollection.Instance.currentScene);
    }

    private bool GrantVehicle(int index, int indexBase)
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        List<ShopDataVehicle> listVehicle = DataController.instance.dataInput.listDataVehicle;
        for (int i = 0; i < listVehicle.Count; i++)
        {
            ShopDataVehicle vehicle = listVehicle[i];

            if (vehicle.typeUnlock != TypeUnlockVehicle.IN_APP) continue;

            // A car matches either the bought index or, for a sale id, the index of the id without
            // "sale", so both ids grant the same car.
            if (vehicle.indexStringPackageNonConsume != index && vehicle.indexStringPackageNonConsume != indexBase) continue;

            // An already unlocked car still counts as granted, so the fallback does not run, and
            // no second unlock or analytics event happens.
            if (!userProfile.IsThisCarUnlock(vehicle.id))
            {
                Analystics.LogBuyCar(vehicle.id);
                userProfile.UnlockACar(vehicle.id);
            }
            return true;
        }
        return false;
    }

    private bool GrantGunSet(int index, int indexBase)
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        List<ShopDataGunSet> listGunSet = DataController.instance.dataInput.listDataGunSet;
        for (int i = 0; i < listGunSet.Count; i++)
        {
            ShopDataGunSet gunSet = listGunSet[i];

            if (gunSet.typeUnlock != TypeUnlockVehicle.IN_APP) continue;

            // Matches as GrantVehicle does; an already unlocked gun set is not unlocked again but
            // still returns true.
            if (gunSet.indexStringPackageNonConsume != index && gunSet.indexStringPackageNonConsume != indexBase) continue;

            if (!userProfile.IsThisGunSetUnlocked(gunSet.id))
            {
                userProfile.UnlockGunSet(gunSet.id);
            }
            return true;
        }
        return false;
    }

    private void GrantDronePack(int numberDrone)
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        List<ShopDataDrone> listDrone = DataController.instance.dataInput.listDataDrone;
        List<int> listIdDrone = new List<int>();

        // First pass: drones the player lacks, in data order, until numberDrone are chosen.
        for (int i = 0; i < listDrone.Count && listIdDrone.Count < numberDrone; i++)
        {
            if (!userProfile.IsThisDroneUnlocked(listDrone[i].id))
            {
                listIdDrone.Add(listDrone[i].id);
            }
        }

        // Second pass fills the remaining slots with owned drones below their max rank, in data
        // order; example: with one locked drone left, it is taken first, then the first two owned
        // drones whose rankMax is under maxRank.
        for (int i = 0; i < listDrone.Count && listIdDrone.Count < numberDrone; i++)
        {
            DroneInventory droneInventory = userProfile.GetDataDrone(listDrone[i].id);
            if (droneInventory != null && droneInventory.rankMax < listDrone[i].maxRank)
            {
                listIdDrone.Add(listDrone[i].id);
            }
        }

        // Each chosen id gets one UpdateDrone call; when both passes found fewer than numberDrone,
        // fewer are granted.
        for (int i = 0; i < listIdDrone.Count; i++)
        {
            userProfile.UpdateDrone(listIdDrone[i]);
        }
    }
    #endregion
}
