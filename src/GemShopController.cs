/*
 * Runs a gem shop screen with four lists of packs (big, mini, middle, special) and a separate
 * freeze pack. It fills a GemShopView with each pack's icon, text, price, amount and visibility,
 * addressing view slots by the pack's index in its data list. InitConstant caches the lists, fills
 * the view once and subscribes to store and menu events; InitState is the refresh pass that
 * recomputes visibility, amounts and prices. Packs priced in gems are settled here by deducting
 * diamonds and granting the reward. Real-money packs are sent to the in-app controller, and the
 * view reacts to the purchase later in OnBoughtItemConsume or OnBoughtItemNonConsume. A sale on
 * one special pack is held in currentSalePack and currentIndexSale, which change the price shown
 * and charged for that pack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every view call passes i, the pack's position in its data list, so view rows and data stay
/// paired only while the cached lists keep the order they had when InitConstant filled the view.
/// </summary>
public class GemShopController : AbsMainMenuController
{
    /// <summary>
    /// Taken from the same GameObject in InitConstant; every refresh and purchase path writes
    /// through it.
    /// </summary>
    private GemShopView shopView;
    private List<ShopDataBigPack> listBigPacks;
    private List<ShopDataMiniPack> listMiniPacks;
    private List<ShopDataSpecialPack> listSpecialPacks;
    private List<ShopDataMiddlePack> listMiddlePacks;
    /// <summary>
    /// Index into specialPackInfor of the special pack named by currentSalePack; it is only read
    /// while currentSalePack matches some pack's idPack.
    /// </summary>
    private int currentIndexSale;
    /// <summary>
    /// Id of the special pack currently on sale, or -1 when no sale is active; SetActiveSale sets
    /// it and SetDeactiveSale resets it.
    /// </summary>
    private int currentSalePack = -1;
    /// <summary>
    /// Records whether InitConstant subscribed to OnInitDone, so OnDestroy removes that handler
    /// only when it was added here.
    /// </summary>
    private bool isRegistEventInitInApp;
    /// <summary>
    /// Cached player record read for diamond balance checks and analytics fields in the gem
    /// purchase paths.
    /// </summary>
    private DataPlayer dataPlayer;

    public override void InitConstant()
    {
        // GetComponent requires GemShopView on this same GameObject; without it shopView stays
        // null and the first view call below throws.
        shopView = GetComponent<GemShopView>();
        base.InitConstant();

        // dataController is first read here, after the base call, and every later method goes
        // through it.
        dataPlayer = dataController.UserProfile.dataPlayer;

        listBigPacks = dataController.dataInput.listBigPacks;
        listMiniPacks = dataController.dataInput.listMiniPacks;
        listSpecialPacks = dataController.dataInput.listSpecialPacks;
        listMiddlePacks = dataController.dataInput.listMiddlePacks;

        // The counts reach the view before any per-pack call below, and those calls then address
        // slots 0 to Count-1 of each list.
        shopView.InitConstant(this, listBigPacks.Count, listMiniPacks.Count, listSpecialPacks.Count, listMiddlePacks.Count);


        // Freeze pack setup is an empty call; its price is filled in SetPriceRealMoney and its
        // state in InitState.
        InitConstantFreezePack();
        InitConstantBigPack();
        InitConstantMiniPack();
        InitConstantMiddlePack();
        InitConstantSpecialPack();

        // These four subscriptions are removed one for one in OnDestroy; a sale can start or end
        // while the screen exists, and store purchases report back through the two bought-item
        // events.
        EventMainMenuManager.instance.delegateSetSalePack += SetActiveSale;
        dataController.inAppController.OnBoughtItemConsume += OnBoughtItemConsume;
        dataController.inAppController.OnBoughtItemNonConsume += OnBoughtItemNonConsume;
        EventMainMenuManager.instance.delegateOnSpecialOfferCountDone += SetDeactiveSale;

        // Real-money prices come from CheckPrice, so they are filled now when the store is ready,
        // or deferred to OnInitDone otherwise.
        if (!dataController.inAppController.IsInitialized())
        {
            dataController.inAppController.OnInitDone += SetPriceRealMoney;
            isRegistEventInitInApp = true;
        }
        else
        {
            SetPriceRealMoney();
        }
    }

    /// <summary>
    /// Unity calls this when the object is destroyed; removing the handlers keeps the singleton
    /// manager and the in-app controller from calling into a destroyed controller.
    /// </summary>
    void OnDestroy()
    {
        dataController.inAppController.OnBoughtItemConsume -= OnBoughtItemConsume;
        dataController.inAppController.OnBoughtItemNonConsume -= OnBoughtItemNonConsume;
        EventMainMenuManager.instance.delegateOnSpecialOfferCountDone -= SetDeactiveSale;
        EventMainMenuManager.instance.delegateSetSalePack -= SetActiveSale;

        // Skips the OnInitDone removal when it was never added; SetPriceRealMoney may also have
        // removed it already, and removing an absent handler is a no-op in C#.
        if (!isRegistEventInitInApp) return;

        dataController.inAppController.OnInitDone -= SetPriceRealMoney;
    }

    /// <summary>
    /// Resolves each big pack's icon by casting its avatarBig enum to int and using that as an
    /// index into listBigGemPackAvatar, so an avatarBig with underlying value 2 shows
    /// listBigGemPackAvatar[2]; the sprite list needs an entry for every value in use or the lookup
    /// throws.
    /// </summary>
    private void InitConstantBigPack()
    {
        Sprite icon;
        string bigPackName;
        string bigPackDes;
        ShopDataBigPack itemDataBigPack;

        for (int i = 0; i < listBigPacks.Count; i++)
        {
            itemDataBigPack = listBigPacks[i];
            icon = dataController.dataResource.listBigGemPackAvatar[(int)itemDataBigPack.avatarBig];
            bigPackName = itemDataBigPack.PackName;
            bigPackDes = itemDataBigPack.Description;
            // Both the resolved name and description and their localization keys are handed over,
            // so the view receives the raw strings as well as the keys.
            shopView.InitConstantBigPack(i,
                                         this,
                                         icon,
                                         bigPackName,
                                         bigPackDes,
                                         itemDataBigPack.keyLocalizationPackName,
                                         itemDataBigPack.keyLocalizationDes);
        }
    }

    /// <summary>
    /// No setup for the freeze pack happens at this stage.
    /// </summary>
    private void InitConstantFreezePack()
    {

    }

    /// <summary>
    /// Mini packs get only an icon here; their amounts and prices are filled later by InitState and
    /// SetPriceRealMoney.
    /// </summary>
    private void InitConstantMiniPack()
    {
        Sprite icon;
        ShopDataMiniPack itemDataMiniPack;

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            itemDataMiniPack = listMiniPacks[i];
            icon = dataController.dataResource.listMiniGemPackAvatar[(int)itemDataMiniPack.avatarMini];
            shopView.InitConstantMiniPack(i, this, icon);
        }
    }

    /// <summary>
    /// Same pattern as the mini packs: only the icon from listMiddleGemPackAvatar, indexed by the
    /// avatarMid enum value.
    /// </summary>
    private void InitConstantMiddlePack()
    {
        Sprite icon;
        ShopDataMiddlePack itemDataMiddlePack;

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            itemDataMiddlePack = listMiddlePacks[i];
            icon = dataController.dataResource.listMiddleGemPackAvatar[(int)itemDataMiddlePack.avatarMid];
            shopView.InitConstantMiddlePack(i, this, icon);
        }
    }

    /// <summary>
    /// Special packs need two sprite lookups: the pack art from listSpecialGemPackAvatar and the
    /// reward icon from listIconReward, indexed by the idGoodRewardType enum value. The
    /// isOneTimeOffer flag is passed through to the view.
    /// </summary>
    private void InitConstantSpecialPack()
    {
        Sprite iconPackSpecial;
        string packSpecialName;
        string packSpecialDes;
        Sprite avatarReward;
        ShopDataSpecialPack itemDataSpecialPack;

        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            itemDataSpecialPack = listSpecialPacks[i];
            iconPackSpecial = dataController.dataResource.listSpecialGemPackAvatar[(int)itemDataSpecialPack.avatarSpecial];
            packSpecialName = itemDataSpecialPack.PackName;
            packSpecialDes = itemDataSpecialPack.Description;
            avatarReward = dataController.dataResource.listIconReward[(int)itemDataSpecialPack.idGoodRewardType];
            shopView.InitConstantSpecialPack(i,
                                            this,
                                            iconPackSpecial,
                                            avatarReward,
                                            packSpecialName,
                                            packSpecialDes,
                                            itemDataSpecialPack.keyLocalizationPackName,
                                            itemDataSpecialPack.keyLocalizationDes,
                                            itemDataSpecialPack.isOneTimeOffer);
        }
    }

    /// <summary>
    /// Returns true as soon as any pack in any of the four lists is both marked isSale and
    /// currently allowed to show; a sale pack that IsAllowShow rejects does not count, and four
    /// empty lists give false.
    /// </summary>
    public bool IsHaveSale()
    {
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            if (!listBigPacks[i].isSale) continue;
            if (!listBigPacks[i].IsAllowShow()) continue;

            return true;
        }

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            if (!listMiniPacks[i].isSale) continue;

            if (!listMiniPacks[i].IsAllowShow()) continue;

            return true;
        }

        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            if (!listSpecialPacks[i].isSale) continue;

            if (!listSpecialPacks[i].IsAllowShow()) continue;

            return true;
        }

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            if (!listMiddlePacks[i].isSale) continue;

            if (!listMiddlePacks[i].IsAllowShow()) continue;

            return true;
        }

        return false;
    }

    /// <summary>
    /// The refresh order matters: visibility comes first, because the amount and price passes below
    /// skip packs that IsAllowShow rejects.
    /// </summary>
    public override void InitState()
    {
        base.InitState();

        SetStateAvailablePack();
        UpdateAmountReceivedMini();
        UpdateAmountReceivedMiddle();
        UpdateAmountReceivedSpecial();

        // The freeze pack's state is left entirely to the view; this controller keeps no freeze
        // pack data.
        shopView.InitStateFreezePack();

        // Only gem-priced packs are priced here; real-money labels come from SetPriceRealMoney,
        // which needs the store to be initialized.
        InitPriceGemPackBig();
        InitPriceGemPackMini();
        InitPriceGemPackMiddle();

        // Runs after the pricing passes so that, when a sale is active, the sale price overwrites
        // the special pack's price label.
        ReInitSalePackSpecial();

        SetShowLimitAmount();
    }

    /// <summary>
    /// Pushes the IsAllowShow result of every pack to the view, hidden packs included. It is re-run
    /// after each purchase so sold-out or newly unlocked packs change state at once.
    /// </summary>
    private void SetStateAvailablePack()
    {
        int i = 0;
        bool showState = false;

        for (i = 0; i < listBigPacks.Count; i++)
        {
            showState = listBigPacks[i].IsAllowShow();
            shopView.SetStateBigAvailable(i, showState);
        }

        for (i = 0; i < listMiniPacks.Count; i++)
        {
            showState = listMiniPacks[i].IsAllowShow();
            shopView.SetStateMiniAvailable(i, showState);
        }

        for (i = 0; i < listMiddlePacks.Count; i++)
        {
            showState = listMiddlePacks[i].IsAllowShow();
            shopView.SetStateMiddleAvailable(i, showState);
        }

        for (i = 0; i < listSpecialPacks.Count; i++)
        {
            showState = listSpecialPacks[i].IsAllowShow();
            shopView.SetStateSpecialAvailable(i, showState);
        }

        // Called once, after all four lists have set visibility, so the layout is computed from
        // the final set of shown rows.
        shopView.UpdateLayout();

        SetShowLimitAmount();
    }

    /// <summary>
    /// Builds the remaining/limit label for big packs only. For example, limitedAmount 5 with
    /// TimeBuyThisItem 2 gives "3/5".
    /// </summary>
    private void SetShowLimitAmount()
    {
        string limitedAmount;
        ShopDataBigPack item;
        bool isShow;

        for (var i = 0; i < listBigPacks.Count; i++)
        {
            item = listBigPacks[i];
            // -1 marks a pack with no purchase limit; the label string is still formatted for it
            // but passed with isShow false.
            isShow = item.limitedAmount != -1;
            limitedAmount = string.Format("{0}/{1}", item.limitedAmount - item.TimeBuyThisItem, item.limitedAmount);
            shopView.SetBigLimitedAmount(i, isShow, limitedAmount);
        }
    }

    /// <summary>
    /// Gem prices need no store lookup, so this can run at any time; packs that are hidden or
    /// priced in real money are skipped and their labels left as they were.
    /// </summary>
    private void InitPriceGemPackBig()
    {
        ShopDataBigPack item;
        string realPrice = string.Empty;

        for (int i = 0; i < listBigPacks.Count; i++)
        {
            item = listBigPacks[i];

            if (!item.IsAllowShow()) continue;

            if (item.tradeType != TradeType.GEM) continue;

            // A price of 150 becomes "150 <sprite="diamond" index=0>", a number followed by an
            // inline diamond sprite tag.
            realPrice = string.Format("{0} <sprite=\"diamond\" index=0>", item.GetPriceFloat());

            shopView.InitPriceBig(i, realPrice);
        }
    }

    /// <summary>
    /// Same gem-only pricing as the big packs, writing to the mini rows.
    /// </summary>
    private void InitPriceGemPackMini()
    {
        string realPrice = string.Empty;

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            ShopDataMiniPack item = listMiniPacks[i];

            if (!item.IsAllowShow()) continue;

            if (item.tradeType != TradeType.GEM) continue;

            realPrice = string.Format("{0} <sprite=\"diamond\" index=0>", item.GetPriceFloat());

            shopView.InitPriceMini(i, realPrice);
        }
    }

    /// <summary>
    /// Same gem-only pricing as the big packs, writing to the middle rows.
    /// </summary>
    private void InitPriceGemPackMiddle()
    {
        string realPrice = string.Empty;

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            ShopDataMiddlePack item = listMiddlePacks[i];

            if (!item.IsAllowShow()) continue;

            if (item.tradeType != TradeType.GEM) continue;

            realPrice = string.Format("{0} <sprite=\"diamond\" index=0>", item.GetPriceFloat());

            shopView.InitPriceMiddle(i, realPrice);
        }
    }

    /// <summary>
    /// Fills the labels of visible real-money packs in all four lists, plus the freeze pack, with
    /// store prices from CheckPrice. The product id is picked from the consumable or non-consumable
    /// id list by the pack's consumType, indexed by packageStringIndex.
    /// </summary>
    private void SetPriceRealMoney()
    {
        // Detaches itself first, so a later OnInitDone does not price the shop again; when called
        // directly because the store was already ready, this removal has nothing to remove.
        dataController.inAppController.OnInitDone -= SetPriceRealMoney;
        string realPrice = string.Empty;

        for (int i = 0; i < listBigPacks.Count; i++)
        {
            ShopDataBigPack item = listBigPacks[i];

            if (!item.IsAllowShow()) continue;

            if (item.tradeType != TradeType.REAL_MONEY) continue;
            // For example, a CONSUMABLE pack with packageStringIndex 3 is priced from
            // listPackageIdConsumable[3], and a NON_CONSUMABLE one from
            // listPackageIdNonConsumable[3].
            if (item.consumType == ConsumType.CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdConsumable[item.packageStringIndex]);
            }
            else if (item.consumType == ConsumType.NON_CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdNonConsumable[item.packageStringIndex]);
            }
            shopView.InitPriceBig(i, realPrice);
        }

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            ShopDataMiniPack item = listMiniPacks[i];

            if (!item.IsAllowShow()) continue;

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType == ConsumType.CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdConsumable[item.packageStringIndex]);
            }
            else if (item.consumType == ConsumType.NON_CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdNonConsumable[item.packageStringIndex]);
            }
            shopView.InitPriceMini(i, realPrice);
        }

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            ShopDataMiddlePack item = listMiddlePacks[i];

            if (!item.IsAllowShow()) continue;

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType == ConsumType.CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdConsumable[item.packageStringIndex]);
            }
            else if (item.consumType == ConsumType.NON_CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdNonConsumable[item.packageStringIndex]);
            }
            shopView.InitPriceMiddle(i, realPrice);
        }

        // Special packs get their regular store price here; ReInitSalePackSpecial replaces it for
        // the pack on sale.
        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            ShopDataSpecialPack item = listSpecialPacks[i];

            if (!item.IsAllowShow()) continue;

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType == ConsumType.CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdConsumable[item.packageStringIndex]);
            }
            else if (item.consumType == ConsumType.NON_CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdNonConsumable[item.packageStringIndex]);
            }
            shopView.InitPriceSpecial(i, realPrice);
        }

        // The freeze pack is priced from entry 6 of the non-consumable id list, the same entry
        // OnClickBuyFreezePack buys.
        realPrice =
            dataController.inAppController.CheckPrice(
                StringHelper.listPackageIdNonConsumable[6]);
        shopView.InitPriceFreezePack(realPrice);
    }

    /// <summary>
    /// Reprices only the special pack whose idPack equals currentSalePack, using the product id of
    /// specialPackInfor[currentIndexSale] instead of the pack's own. It returns early when the
    /// store is not initialized, because CheckPrice is its only price source.
    /// </summary>
    private void ReInitSalePackSpecial()
    {
        if (!dataController.inAppController.IsInitialized()) return;
        bool isMatchingSalePack;
        ShopDataSpecialPack specPack;
        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            specPack = listSpecialPacks[i];
            // With no sale active, currentSalePack is -1 and this compares it with each pack's
            // idPack value.
            isMatchingSalePack = currentSalePack == (int)specPack.idPack;
            if (!isMatchingSalePack) continue;

            string realPrice = null;
            if (specPack.consumType == ConsumType.CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdConsumable[specPack.specialPackInfor[currentIndexSale].packageStringIndex]);
            }
            else if (specPack.consumType == ConsumType.NON_CONSUMABLE)
            {
                realPrice =
                    dataController.inAppController.CheckPrice(
                        StringHelper.listPackageIdNonConsumable[specPack.specialPackInfor[currentIndexSale].packageStringIndex]);
            }
            shopView.InitPriceSpecial(i, realPrice);
            // Only one pack can carry the sale, so the search ends at the first match.
            break;
        }
    }

    /// <summary>
    /// Stores the sale first so ReInitSalePackSpecial and OnClickBuySpecial see it, then shows the
    /// percent label on the matching row. For example, idPack 3 with indexSale 1 labels the row
    /// whose idPack is 3 with specialPackInfor[1].percentSaleOff. indexSale must be a valid index
    /// into that pack's specialPackInfor or the lookup throws.
    /// </summary>
    private void SetActiveSale(int idPack, int indexSale)
    {
        currentSalePack = idPack;
        currentIndexSale = indexSale;

        ShopDataSpecialPack item;
        // This handler only sets the label; the sale price label is refreshed when
        // ReInitSalePackSpecial runs on the next InitState.
        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            if ((int)listSpecialPacks[i].idPack != idPack) continue;

            item = listSpecialPacks[i];

            SpecialPackInfor salePack = item.specialPackInfor[indexSale];
            string salePercent = salePack.percentSaleOff;
            shopView.SetActiveSalePack(i, salePercent);

            break;
        }
    }

    /// <summary>
    /// Clears the sale only when a special pack with idPack equal to currentSalePack exists. If
    /// none matches, currentSalePack keeps its value and the view is not touched.
    /// </summary>
    private void SetDeactiveSale()
    {
        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            if ((int)listSpecialPacks[i].idPack != currentSalePack) continue;

            // Reset before the view call; currentIndexSale is left as it was, which is harmless
            // because it is only read together with a matching currentSalePack.
            currentSalePack = -1;
            shopView.SetDeactiveSalePack(i);

            break;
        }
    }

    /// <summary>
    /// Public so it can be called from outside as well as from InitState and the mini gem purchase;
    /// hidden packs keep whatever amount their row last showed.
    /// </summary>
    public void UpdateAmountReceivedMini()
    {
        int amountReceived = 0;
        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            if (!listMiniPacks[i].IsAllowShow()) continue;

            amountReceived = listMiniPacks[i].GetAmount();
            shopView.SetAmountReceivedMini(i, amountReceived);
        }
    }

    /// <summary>
    /// Same as the mini refresh, for the middle rows.
    /// </summary>
    public void UpdateAmountReceivedMiddle()
    {
        int amountReceived = 0;
        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            if (!listMiddlePacks[i].IsAllowShow()) continue;

            amountReceived = listMiddlePacks[i].GetAmount();
            shopView.SetAmountReceivedMiddle(i, amountReceived);
        }
    }

    /// <summary>
    /// Besides the amount, passes the bonus flag and coin bonus, which OnClickBuySpecial adds as
    /// coins on gem purchases.
    /// </summary>
    public void UpdateAmountReceivedSpecial()
    {
        int amountReceived = 0;
        ShopDataSpecialPack item;
        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            item = listSpecialPacks[i];

            if (item.IsAllowShow() == false) continue;

            amountReceived = item.GetAmount();
            shopView.SetAmountReceivedSpecial(i, amountReceived, item.IsHaveBonus, item.AmountCoinBonus);
        }
    }

    /// <summary>
    /// Starts a store purchase for a product id; the result arrives later through the bought-item
    /// events.
    /// </summary>
    void RequestBuyItem(string id)
    {
        dataController.inAppController.BuyProductID(id);
    }

    /// <summary>
    /// Runs when the store reports a consumable purchase. It searches big, mini, middle and special
    /// packs in that order for the first real-money consumable pack that IsOwnThisIdPackage
    /// accepts, plays the reward animation and refreshes visibility. No reward is granted in this
    /// handler.
    /// </summary>
    private void OnBoughtItemConsume(int idPackDone)
    {
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            ShopDataBigPack item = listBigPacks[i];

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType != ConsumType.CONSUMABLE) continue;

            if (!item.IsOwnThisIdPackage(idPackDone)) continue;

            // The reward type's enum value indexes both listIconReward and listFxIconReward, so
            // the two lists must stay parallel and cover every reward type.
            var rewardIndex = (int)item.idGoodRewardType;
            var icon = DataController.instance.dataResource.listIconReward[rewardIndex];
            var fxIcon = DataController.instance.dataResource.listFxIconReward[rewardIndex];

            shopView.ShowCurrency(icon, fxIcon, item.idGoodRewardType);

            // Refreshes visibility and limit labels after the purchase, then returns so a package
            // id owned by packs in two lists is handled only once.
            SetStateAvailablePack();
            return;
        }

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            ShopDataMiniPack item = listMiniPacks[i];

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType != ConsumType.CONSUMABLE) continue;

            if (!item.IsOwnThisIdPackage(idPackDone)) continue;

            var rewardIndex = (int)item.idGoodRewardType;
            var icon = DataController.instance.dataResource.listIconReward[rewardIndex];
            var fxIcon = DataController.instance.dataResource.listFxIconReward[rewardIndex];

            shopView.ShowCurrency(icon, fxIcon, item.idGoodRewardType);

            SetStateAvailablePack();
            return;
        }

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            ShopDataMiddlePack item = listMiddlePacks[i];

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType != ConsumType.CONSUMABLE) continue;

            if (!item.IsOwnThisIdPackage(idPackDone)) continue;

            var rewardIndex = (int)item.idGoodRewardType;
            var icon = DataController.instance.dataResource.listIconReward[rewardIndex];
            var fxIcon = DataController.instance.dataResource.listFxIconReward[rewardIndex];

            shopView.ShowCurrency(icon, fxIcon, item.idGoodRewardType);
            SetStateAvailablePack();
            return;
        }

        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            ShopDataSpecialPack item = listSpecialPacks[i];

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType != ConsumType.CONSUMABLE) continue;

            if (!item.IsOwnThisIdPackage(idPackDone)) continue;

            var rewardIndex = (int)item.idGoodRewardType;
            var icon = DataController.instance.dataResource.listIconReward[rewardIndex];
            var fxIcon = DataController.instance.dataResource.listFxIconReward[rewardIndex];

            shopView.ShowCurrency(icon, fxIcon, item.idGoodRewardType);

            SetStateAvailablePack();
            return;
        }
    }

    /// <summary>
    /// Same search as the consumable handler, but for NON_CONSUMABLE real-money packs, in the same
    /// list order.
    /// </summary>
    private void OnBoughtItemNonConsume(int idPackDone)
    {
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            ShopDataBigPack item = listBigPacks[i];

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType != ConsumType.NON_CONSUMABLE) continue;

            if (!item.IsOwnThisIdPackage(idPackDone)) continue;

            var rewardIndex = (int)item.idGoodRewardType;
            var icon = DataController.instance.dataResource.listIconReward[rewardIndex];
            var fxIcon = DataController.instance.dataResource.listFxIconReward[rewardIndex];

            shopView.ShowCurrency(icon, fxIcon, item.idGoodRewardType);

            SetStateAvailablePack();
            return;
        }

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            ShopDataMiniPack item = listMiniPacks[i];

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType != ConsumType.NON_CONSUMABLE) continue;

            if (!item.IsOwnThisIdPackage(idPackDone)) continue;

            var rewardIndex = (int)item.idGoodRewardType;
            var icon = DataController.instance.dataResource.listIconReward[rewardIndex];
            var fxIcon = DataController.instance.dataResource.listFxIconReward[rewardIndex];

            shopView.ShowCurrency(icon, fxIcon, item.idGoodRewardType);

            SetStateAvailablePack();
            return;
        }

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            ShopDataMiddlePack item = listMiddlePacks[i];

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType != ConsumType.NON_CONSUMABLE) continue;

            if (!item.IsOwnThisIdPackage(idPackDone)) continue;

            var rewardIndex = (int)item.idGoodRewardType;
            var icon = DataController.instance.dataResource.listIconReward[rewardIndex];
            var fxIcon = DataController.instance.dataResource.listFxIconReward[rewardIndex];

            shopView.ShowCurrency(icon, fxIcon, item.idGoodRewardType);

            SetStateAvailablePack();
            return;
        }

        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            ShopDataSpecialPack item = listSpecialPacks[i];

            if (item.tradeType != TradeType.REAL_MONEY) continue;

            if (item.consumType != ConsumType.NON_CONSUMABLE) continue;

            if (!item.IsOwnThisIdPackage(idPackDone)) continue;

            var rewardIndex = (int)item.idGoodRewardType;
            var icon = DataController.instance.dataResource.listIconReward[rewardIndex];
            var fxIcon = DataController.instance.dataResource.listFxIconReward[rewardIndex];

            shopView.ShowCurrency(icon, fxIcon, item.idGoodRewardType);

            SetStateAvailablePack();
            return;
        }

        // Reached only when no listed pack claimed idPackDone. For id 6 the whole screen is
        // refreshed through InitState, then idDroneOpenned and the extra panel are set from the
        // literal values shown.
        if (idPackDone == 6)
        {
            InitState();
            ResultCollection.Instance.idDroneOpenned = 55;

            EventMainMenuManager.instance.OnClickOpenExtraPanel(22, false);
        }
    }

    /// <summary>
    /// Big packs bought with gems are settled immediately; real-money big packs only start a store
    /// purchase here.
    /// </summary>
    public void OnClickBuyBigPack(int indexPack)
    {
        ShopDataBigPack item = listBigPacks[indexPack];

        switch (item.tradeType)
        {
            case TradeType.GEM:
                int currentDiamond = dataPlayer.diamond;
                // The price is cast to int, so any fractional part is dropped; the deduction and
                // analytics both use this truncated value.
                int price = (int)item.GetPriceFloat();

                // For example, 80 diamonds against a price of 100 plays the failure sound and
                // shows the not-enough-gem popup; nothing is deducted or granted.
                if (currentDiamond < price)
                {
                    AudioAssistant.Shot("crashed_countdown");
                    dataController.popUpManager.ShowComfirm(
                        Localization.Get(KeyLocalizationConfig.pop_up_not_enough_gem.ToString()));
                    return;
                }
                AudioAssistant.Shot("UI_Lab_Upgrade_Success");
                // Diamonds are deducted before the reward is granted, with GetAmount as the
                // quantity.
                dataController.UserProfile.UpdateDiamond(-price);
                dataController.UserProfile.UpdateReward(item.idGoodRewardType, item.GetAmount());
                var rewardIndex = (int)item.idGoodRewardType;
                var icon = DataController.instance.dataResource.listIconReward[rewardIndex];
                var fxIcon = DataController.instance.dataResource.listFxIconReward[rewardIndex];

                shopView.ShowCurrency(icon, fxIcon, item.idGoodRewardType);

                // Counted before SetStateAvailablePack so the limit label rebuilt inside it
                // includes this purchase. For example, limit 3 with 2 earlier buys shows "0/3"
                // after this one.
                item.TimeBuyThisItem++;

                SetStateAvailablePack();

                // Extra analytics exist only for fuel, max fuel, coin and gold cash rewards; any
                // other reward type logs just the LogIAP call below.
                switch (item.idGoodRewardType)
                {
                    case TypeGift.FUEL:
                        Analystics.LogBuyFuel(dataPlayer.fuelMax);
                        Analystics.LogSpentGem(ReasonSpentGem.buy_fuel, price);
                        break;

                    case TypeGift.MAX_FUEL:
                        Analystics.LogUpgradeMaxFuel(dataPlayer.fuelMax);
                        Analystics.LogSpentGem(ReasonSpentGem.upgrade_fuel, price);
                        break;
                    case TypeGift.COIN:
                        Analystics.LogSpentGem(ReasonSpentGem.change_coin, price);
                        Analystics.LogEarnCoin(ReasonEarnCoin.change_coin, item.GetAmount());
                        break;
                    case TypeGift.GOLD_CASH:
                        Analystics.LogEarnGear(ReasonEarnGear.inapp, item.GetAmount());
                        break;
                }

                // Logs the pack id and gem price together with player progress fields, tagged with
                // the fixed "00 MainMenu" source.
                Analystics.LogIAP((int) item.idPack,
                                  price,
                                  dataPlayer.dayPlayGame,
                                  dataPlayer.level,
                                  dataPlayer.levelBoss,
                                  dataPlayer.sessionTimeLatest,
                                  "00 MainMenu");

                // Reprices the gem-priced big packs that are still visible after the purchase;
                // rows that just became hidden are skipped.
                InitPriceGemPackBig();
                break;
            // No diamonds change here; the consumType ternary sends CONSUMABLE packs to the
            // consumable id list and every other value to the non-consumable list.
            case TradeType.REAL_MONEY:
                AudioAssistant.Shot("UI_setting_profile");
                RequestBuyItem(item.consumType == ConsumType.CONSUMABLE
                                   ? StringHelper.listPackageIdConsumable[item.packageStringIndex]
                                   : StringHelper.listPackageIdNonConsumable[item.packageStringIndex]);
                break;
        }
    }

    /// <summary>
    /// Matches the big pack flow, except that it shows the ask-buy-gem popup on a shortfall,
    /// refreshes the mini amounts and reprices only the mini rows.
    /// </summary>
    public void OnClickBuyMini(int indexPack)
    {
        ShopDataMiniPack item = listMiniPacks[indexPack];

        switch (item.tradeType)
        {
            case TradeType.GEM:
                int currentDiamond = dataController.UserProfile.dataPlayer.diamond;
                int price = (int)item.GetPriceFloat();

                if (currentDiamond < price)
                {
                    AudioAssistant.Shot("crashed_countdown");
                    dataController.popUpManager.ShowComfirm(
                        Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()));
                    return;
                }
                AudioAssistant.Shot("UI_Lab_Upgrade_Success");
                dataController.UserProfile.UpdateDiamond(-price);
                dataController.UserProfile.UpdateReward(item.idGoodRewardType, item.GetAmount());
                var rewardIndexMini = (int)item.idGoodRewardType;
                var iconMini = DataController.instance.dataResource.listIconReward[rewardIndexMini];
                var fxIconMini = DataController.instance.dataResource.listFxIconReward[rewardIndexMini];

                shopView.ShowCurrency(iconMini, fxIconMini, item.idGoodRewardType);

                item.TimeBuyThisItem++;

                SetStateAvailablePack();

                switch (item.idGoodRewardType)
                {
                    case TypeGift.FUEL:
                        Analystics.LogBuyFuel(dataController.UserProfile.dataPlayer.fuelMax);
                        Analystics.LogSpentGem(ReasonSpentGem.buy_fuel, price);
                        break;

                    case TypeGift.MAX_FUEL:
                        Analystics.LogUpgradeMaxFuel(dataController.UserProfile.dataPlayer.fuelMax);
                        Analystics.LogSpentGem(ReasonSpentGem.upgrade_fuel, price);
                        break;

                    case TypeGift.COIN:
                        Analystics.LogSpentGem(ReasonSpentGem.change_coin, price);
                        Analystics.LogEarnCoin(ReasonEarnCoin.change_coin, item.GetAmount());
                        break;
                    case TypeGift.GOLD_CASH:
                        Analystics.LogEarnGear(ReasonEarnGear.inapp, item.GetAmount());
                        break;
                }

                Analystics.LogIAP((int) item.idPack,
                                  price,
                                  dataPlayer.dayPlayGame,
                                  dataPlayer.level,
                                  dataPlayer.levelBoss,
                                  dataPlayer.sessionTimeLatest,
                                  "00 MainMenu");

                // Amounts are refreshed after purchase because GetAmount can differ once
                // TimeBuyThisItem or the player state has changed.
                UpdateAmountReceivedMini();

                InitPriceGemPackMini();
                break;
            case TradeType.REAL_MONEY:
                AudioAssistant.Shot("UI_setting_profile");
                RequestBuyItem(item.consumType == ConsumType.CONSUMABLE
                                   ? StringHelper.listPackageIdConsumable[item.packageStringIndex]
                                   : StringHelper.listPackageIdNonConsumable[item.packageStringIndex]);
                break;
        }
    }

    /// <summary>
    /// Middle packs have no tradeType branch: every middle pack click starts a store purchase, even
    /// though InitPriceGemPackMiddle can label a middle pack with a gem price.
    /// </summary>
    public void OnClickBuyMiddle(int indexPack)
    {
        ShopDataMiddlePack item = listMiddlePacks[indexPack];

        AudioAssistant.Shot("UI_setting_profile");
        RequestBuyItem(item.consumType == ConsumType.CONSUMABLE
            ? StringHelper.listPackageIdConsumable[item.packageStringIndex]
            : StringHelper.listPackageIdNonConsumable[item.packageStringIndex]);
    }

    /// <summary>
    /// Special packs charge the sale price when this pack is the one named by currentSalePack, both
    /// for gems and for the store product.
    /// </summary>
    public void OnClickBuySpecial(int indexPack)
    {
        ShopDataSpecialPack item = listSpecialPacks[indexPack];

        bool isMatchSalePackID = currentSalePack == (int)item.idPack;

        switch (item.tradeType)
        {
            case TradeType.GEM:

                int currentDiamond = dataController.UserProfile.dataPlayer.diamond;
                // For example, with a sale at currentIndexSale 1 whose newPrice is 40, the player
                // pays 40 instead of the regular GetPriceFloat price, cast to int in either case.
                int price = isMatchSalePackID ? (int)item.specialPackInfor[currentIndexSale].newPrice : (int)item.GetPriceFloat();

                if (currentDiamond < price)
                {
                    AudioAssistant.Shot("crashed_countdown");
                    dataController.popUpManager.ShowComfirm(
                        Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()));
                    return;
                }

                AudioAssistant.Shot("UI_Lab_Upgrade_Success");
                dataController.UserProfile.UpdateDiamond(-price);
                dataController.UserProfile.UpdateReward(item.idGoodRewardType, item.GetAmount());
                var rewardIndexSpecial = (int)item.idGoodRewardType;
                var iconSpecial = DataController.instance.dataResource.listIconReward[rewardIndexSpecial];
                var fxIconSpecial = DataController.instance.dataResource.listFxIconReward[rewardIndexSpecial];

                shopView.ShowCurrency(iconSpecial, fxIconSpecial, item.idGoodRewardType);

                item.TimeBuyThisItem++;

                SetStateAvailablePack();

                switch (item.idGoodRewardType)
                {
                    case TypeGift.FUEL:
                        Analystics.LogBuyFuel(dataController.UserProfile.dataPlayer.fuelMax);
                        Analystics.LogSpentGem(ReasonSpentGem.buy_fuel, price);
                        break;
                    case TypeGift.MAX_FUEL:
                        Analystics.LogUpgradeMaxFuel(dataController.UserProfile.dataPlayer.fuelMax);
                        Analystics.LogSpentGem(ReasonSpentGem.upgrade_fuel, price);
                        break;
                    case TypeGift.COIN:
                        Analystics.LogSpentGem(ReasonSpentGem.change_coin, price);
                        Analystics.LogEarnCoin(ReasonEarnCoin.change_coin, item.GetAmount());
                        break;
                    case TypeGift.GOLD_CASH:
                        Analystics.LogEarnGear(ReasonEarnGear.inapp, item.GetAmount());
                        break;
                }

                // The coin bonus is granted on top of the main reward and is not covered by the
                // reward-type analytics above.
                if (item.IsHaveBonus)
                {
                    dataController.UserProfile.UpdateReward(TypeGift.COIN, item.AmountCoinBonus);
                }

                Analystics.LogIAP((int) item.idPack,
                                  price,
                                  dataPlayer.dayPlayGame,
                                  dataPlayer.level,
                                  dataPlayer.levelBoss,
                                  dataPlayer.sessionTimeLatest,
                                  "00 MainMenu");
                // The special gem path does not reprice rows or refresh amounts afterwards; only
                // SetStateAvailablePack above updates the view.
                break;
            case TradeType.REAL_MONEY:
                AudioAssistant.Shot("UI_setting_profile");
                // During a sale the product id comes from the sale entry's packageStringIndex, so
                // the store is asked for the sale product rather than the regular one.
                var indexFound = isMatchSalePackID ? item.specialPackInfor[currentIndexSale].packageStringIndex : item.packageStringIndex;
                RequestBuyItem(item.consumType == ConsumType.CONSUMABLE
                                   ? StringHelper.listPackageIdConsumable[indexFound]
                                   : StringHelper.listPackageIdNonConsumable[indexFound]);
                break;
        }
    }

    /// <summary>
    /// Buys entry 6 of the non-consumable id list, the same id SetPriceRealMoney uses for the
    /// freeze pack price.
    /// </summary>
    public void OnClickBuyFreezePack()
    {
        RequestBuyItem(StringHelper.listPackageIdNonConsumable[6]);
    }

}
