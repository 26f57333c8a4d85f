/*
 * Drives the garage screen by combining the vehicle and gun-set catalogues in
 * dataController.dataInput with the player's saved progress in UserProfile, and pushing the result
 * into the GarageView on the same object. InitConstant must run first. It caches the view, starts
 * at the selected car, sets up every car page and subscribes to non-consumable purchases;
 * OnDestroy removes that subscription. The fields currentIndex, shopVehicle and dataVehicle
 * describe the car on screen and are refreshed by InitStateCar. Navigation, upgrades, car
 * purchases and skin changes redraw through InitStateCar or through InitState.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class GarageController : AbsExtraScreenController
{
    GarageView garageViewer;
    /// <summary>
    /// Position in listDataVehicle of the car being shown. GoNext and GoPrev keep it between 0 and
    /// Count - 1.
    /// </summary>
    int currentIndex;
    /// <summary>
    /// Catalogue entry for the car at currentIndex, cached by InitStateCar. The upgrade, purchase
    /// and skin handlers read prices and the id from it.
    /// </summary>
    private ShopDataVehicle shopVehicle;
    /// <summary>
    /// Saved inventory for that same car, also cached by InitStateCar. UpgradeElement, ChooseGunSet
    /// and the skin methods read levels and skin state from it.
    /// </summary>
    VehicleInventory dataVehicle;

    public override void InitConstant()
    {
        base.InitConstant();

        garageViewer = GetComponent<GarageView>();

        // Set before the view is built so that the view receives the selected car as its starting
        // page.
        currentIndex = CurrentCarSelectIndex;

        garageViewer.InitConstant(
             dataController.dataInput.listDataVehicle.Count,
            dataController.dataInput.listDataGunSet.Count,
            this,
            currentIndex);

        // Every car page gets its lock state and gun data here, not only the current one, before
        // InitState fills in the panel.
        SetStateUnlockAllCar();

        InitFirstTimeSkinCar();

        // OnBoughtCarDone filters these events by the current car's package index. OnDestroy
        // unsubscribes so that the in-app controller stops calling into a destroyed screen.
        dataController.inAppController.OnBoughtItemNonConsume += OnBoughtCarDone;
        InitState();
    }

    void OnDestroy()
    {
        dataController.inAppController.OnBoughtItemNonConsume -= OnBoughtCarDone;
    }

    #region Button function

    public void GoNext()
    {
        // Stops at the last car. InitStateCar also disables the view's next button there.
        if (currentIndex == dataController.dataInput.listDataVehicle.Count - 1) return;

        int tempIndex = currentIndex + 1;

        ChangeCurrentIndex(tempIndex);

        garageViewer.MovePageCarTo(currentIndex);
    }

    public void GoPrev()
    {
        // Stops at the first car, matching the disabled prev button at index 0.
        if (currentIndex == 0) return;
        int tempIndex = currentIndex - 1;
        int c = dataController.dataInput.listDataVehicle.Count;

        ChangeCurrentIndex(tempIndex);

        garageViewer.MovePageCarTo(currentIndex);
    }

    /// <summary>
    /// Updates the index and refreshes the panel but does not scroll the view. GoNext and GoPrev
    /// call MovePageCarTo themselves afterwards.
    /// </summary>
    public void ChangeCurrentIndex(int index)
    {
        currentIndex = index;
        InitStateCar();
    }

    #endregion

    #region 1.Init Stage

    /// <summary>
    /// Translates the saved idVehicleSelect into a list position through
    /// DataConfig.HASH_ID_VEHICLE.
    /// </summary>
    int CurrentCarSelectIndex
    {
        get
        {
            return DataConfig.HASH_ID_VEHICLE[dataController.UserProfile.dataPlayer.idVehicleSelect];
        }
    }

    void InitFirstTimeSkinCar()
    {
        for (int i = 0; i < dataController.dataInput.listDataVehicle.Count; i++)
        {
            int id = dataController.dataInput.listDataVehicle[i].id;
            bool isCarUnlocked = dataController.UserProfile.IsThisCarUnlock(id);
            if (!isCarUnlocked)
            {
                // Locked cars always show skin 0, while unlocked ones show the currentSkin saved
                // in their inventory.
                garageViewer.InitFirstTimeSkin(i, 0);
            }
            else
            {
                VehicleInventory vehicle = dataController.UserProfile.GetDataVehicle(id);
                garageViewer.InitFirstTimeSkin(i, vehicle.currentSkin);
            }
        }
    }

    /// <summary>
    /// Sends the lock state to every car page. For unlocked cars it also sends the equipped gun
    /// set, the weapon ids for the main and side guns at their current levels, and the bullet
    /// counts for both.
    /// </summary>
    void SetStateUnlockAllCar()
    {
        for (int i = 0; i < dataController.dataInput.listDataVehicle.Count; i++)
        {
            ShopDataVehicle shopDataVehicle = dataController.dataInput.listDataVehicle[i];
            bool isCarUnlocked =
                dataController.UserProfile.IsThisCarUnlock(shopDataVehicle.id);

            garageViewer.SetStateUnlockCar(i, isCarUnlocked);

            if (isCarUnlocked)
            {
                VehicleInventory vehicle = dataController.UserProfile.GetDataVehicle(shopDataVehicle.id);
                int levelMainBullet = vehicle.levelMachineGun;
                int levelSideBullet = vehicle.levelExtraGun;
                IndexGunSet indexGunSet = vehicle.indexGunAdvance;
                int mainBulletCount = dataController.dataInput.dataUpdateVehicle.GetMainBulletCount(indexGunSet, levelMainBullet);
                int sideBulletCount = dataController.dataInput.dataUpdateVehicle.GetSideBulletCount(indexGunSet, levelSideBullet);
                // Builds the same data that UpdateStateGunCurrentCar builds for one car. It passes
                // ShowAnimGun.NONE so that no gun animation plays during setup.
                garageViewer.SetStateGunUnlockedCar(i,
                    (int)vehicle.indexGunAdvance,
                     dataController.dataInput.dataUpdateVehicle.GetIdWeapon(indexGunSet, levelMainBullet),
                    dataController.dataInput.dataUpdateVehicle.GetIdWeapon(indexGunSet, levelSideBullet),
                    levelSideBullet,
                    mainBulletCount, sideBulletCount,
                    ShowAnimGun.NONE);
            }
        }
    }

    /// <summary>
    /// Refreshes gun-set lock state and prices first, then the current car panel. Upgrades and car
    /// purchases call it to redraw both.
    /// </summary>
    public override void InitState()
    {
        base.InitState();

        InitStateGunSet();
        InitStateCar();
    }

    void InitStateCar()
    {
        // Plays on every refresh, including the first one from InitConstant and the ones after
        // upgrades, gun-set or skin changes.
        AudioAssistant.Shot("UI_car_choose");
        //Set data state for car and gun Info
        int idVehicle = dataController.dataInput.listDataVehicle[currentIndex].id;
        bool isCarUnlocked = dataController.UserProfile.IsThisCarUnlock(idVehicle);
        // Browsing onto an unlocked car makes it the player's selected car immediately and
        // notifies the main menu. Locked cars are shown but never selected, so the saved selection
        // stays on the last unlocked car visited.
        if (isCarUnlocked)
        {
            dataController.UserProfile.SetIdSelectCar(idVehicle);
            EventMainMenuManager.instance.OnCarChange();
            garageViewer.SetStateUnlockCar(currentIndex, true);
        }
        shopVehicle = dataController.dataInput.listDataVehicle[currentIndex];
        int playerLevel = dataController.UserProfile.dataPlayer.level;
        // For example, player level 5 against levelUnlock 8 gives false. The view receives this
        // together with the unlock state.
        bool isLevelEnough = playerLevel >= shopVehicle.levelUnlock;
        dataVehicle = dataController.UserProfile.GetDataVehicle(idVehicle);
        garageViewer.InitState(isCarUnlocked, isLevelEnough, shopVehicle, dataVehicle);

        // With 5 cars, index 4 disables Next and index 0 disables Prev.
        bool isAllowNextButton = currentIndex < dataController.dataInput.listDataVehicle.Count - 1;
        garageViewer.SetStateNextButton(isAllowNextButton);

        bool isAllowPrevButton = currentIndex > 0;
        garageViewer.SetStatePrevButton(isAllowPrevButton);
    }

    /// <summary>
    /// Sets the lock state of each gun set. Each locked set also gets a price label: either its
    /// diamond amount followed by an inline TextMeshPro sprite tag, or the store price of its
    /// non-consumable package.
    /// </summary>
    public void InitStateGunSet()
    {
        List<ShopDataGunSet> list = dataController.dataInput.listDataGunSet;
        string price = null;
        for (int i = 0; i < list.Count; i++)
        {
            ShopDataGunSet data = list[i];
            int id = data.id;
            bool isGunSetUnlocked = dataController.UserProfile.IsThisGunSetUnlocked(id);
            garageViewer.SetStateUnlockGunSet(i, isGunSetUnlocked);

            if (!isGunSetUnlocked)
            {
                switch (data.typeUnlock)
                {
                    case TypeUnlockVehicle.DIAMOND:
                        price = string.Format("{0} <sprite=\"diamond\" index=0>", list[i].priceDiamond);
                        break;

                    case TypeUnlockVehicle.IN_APP:
                        price = dataController.inAppController.CheckPrice(StringHelper.listPackageIdNonConsumable[data.indexStringPackageNonConsume]);
                        break;
                }

                // Shows the localized loading label while price is still null.
                if (price == null)
                {
                    price = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
                }
                garageViewer.SetPriceGunSet(i, price);
            }
        }

        // Hides the gun preview that ChooseGunSet may have opened for a locked set.
        garageViewer.TurnOffShowDemoGun();
    }
    #endregion

    #region 2.Upgrade Element

    /// <summary>
    /// index is cast straight to UpgradeType, so the upgrade rows must be numbered in that enum's
    /// order. Each branch reads the current level, uses it to look up the cost, checks the balance,
    /// then raises the level by one and deducts the cost. If the balance is short, it plays a fail
    /// sound, shows a popup and returns without redrawing.
    /// </summary>
    public void UpgradeElement(int index)
    {
        UpgradeType upgradeType = (UpgradeType)index;
        ShowAnimGun animType = ShowAnimGun.NONE;

        int priceUpgrade = 0;
        int level = 0;
        int idVehicle = shopVehicle.id;

        switch (upgradeType)
        {
            case UpgradeType.ARMOR:
                level = dataVehicle.levelAmor;
                // The cost array is indexed by the current level, so level 2 charges
                // quantityCoinUpgradeArmor[2]. At max level the upgrade row disables its button,
                // which keeps this index inside the array.
                priceUpgrade = shopVehicle.quantityCoinUpgradeArmor[level];
                if (priceUpgrade > dataController.UserProfile.dataPlayer.coin)
                {
                    AudioAssistant.Shot("crashed_countdown");
                    // During the first-run tutorial, a plain confirm popup replaces the coin
                    // exchange popup.
                    if (MainMenuTutorialManager.IsFirstTimeTutorial) {
                        dataController.popUpManager.ShowComfirm("Not Enough Gold", null);
                    } else {
                        dataController.exchangecontroller.ShowPopUpExchange(priceUpgrade, TypeGift.COIN);
                    }
                    return;
                }
                dataController.UserProfile.UpdateLevelArmorVehicle(idVehicle, 1);
                dataController.UserProfile.UpdateCoin(-priceUpgrade);

                // Analytics receive the level from before the upgrade, since level was read before
                // UpdateLevelArmorVehicle ran.
                Analystics.LogSpentCoinUpdateCar(ReasonSpentCoin.upgrade_car, idVehicle, "armor", priceUpgrade);
                Analystics.LogUpgradeArmor(idVehicle, level);

                AudioAssistant.Shot("UI_upgrade_armor");
                break;

            case UpgradeType.MAIN_GUN:
                level = dataVehicle.levelMachineGun;
                priceUpgrade = shopVehicle.quantityCoinUpgradeMachineGun[level];

                if (priceUpgrade > dataController.UserProfile.dataPlayer.coin)
                {
                    AudioAssistant.Shot("crashed_countdown");
                    if (MainMenuTutorialManager.IsFirstTimeTutorial) {
                        dataController.popUpManager.ShowComfirm("Not Enough Gold", null);
                    } else {
                        dataController.exchangecontroller.ShowPopUpExchange(priceUpgrade, TypeGift.COIN);
                    }
                    return;
                }
                dataController.UserProfile.UpdateLevelMachineGunVehicle(idVehicle, 1);
                dataController.UserProfile.UpdateCoin(-priceUpgrade);

                Analystics.LogSpentCoinUpdateCar(ReasonSpentCoin.upgrade_car, idVehicle, "main_gun", priceUpgrade);
                Analystics.LogUpgradeMachineGun(idVehicle, level);

                // The chosen animation is applied later by UpdateStateGunCurrentCar. Armor leaves
                // it at NONE.
                animType = ShowAnimGun.MAIN_GUN;
                AudioAssistant.Shot("UI_upgrade_mainGun");
                break;

            case UpgradeType.SIDE_GUN:
                level = dataVehicle.levelExtraGun;

                // Level 0 means the side gun is not owned yet. The first level is bought with
                // diamonds at sideGunUnlockCostGem, and later levels cost coins from
                // quantityCoinUpgradeExtraGun[level].
                if (level == 0)
                {
                    priceUpgrade = shopVehicle.sideGunUnlockCostGem;
                    if (priceUpgrade > dataController.UserProfile.dataPlayer.diamond)
                    {
                        AudioAssistant.Shot("crashed_countdown");
                        // When diamonds are short, the player is offered the shop instead of the
                        // coin exchange.
                        dataController.popUpManager.ShowAskQuestion(
                        Localization.Get(KeyLocalizationConfig.pop_up_not_enough_gem.ToString()),
                        EventMainMenuManager.instance.OnGoToShop, null);
                        return;
                    }
                    dataController.UserProfile.UpdateLevelExtraGunVehicle(idVehicle, 1);
                    dataController.UserProfile.UpdateDiamond(-priceUpgrade);

                    Analystics.LogSpentGem(ReasonSpentGem.buy_sideGun, priceUpgrade);
                }
                else
                {
                    priceUpgrade = shopVehicle.quantityCoinUpgradeExtraGun[level];

                    if (priceUpgrade > dataController.UserProfile.dataPlayer.coin)
                    {
                        AudioAssistant.Shot("crashed_countdown");
                        if (MainMenuTutorialManager.IsFirstTimeTutorial) {
                            dataController.popUpManager.ShowComfirm("Not Enough Gold", null);
                        } else {
                            dataController.exchangecontroller.ShowPopUpExchange(priceUpgrade, TypeGift.COIN);
                        }
                        return;
                    }
                    dataController.UserProfile.UpdateLevelExtraGunVehicle(idVehicle, 1);
                    dataController.UserProfile.UpdateCoin(-priceUpgrade);

                    Analystics.LogSpentCoinUpdateCar(ReasonSpentCoin.upgrade_car, idVehicle, "side_gun", priceUpgrade);
                }

                // Logged once for both the diamond path and the coin path, with the level from
                // before the upgrade.
                Analystics.LogUpgradeExtraGun(idVehicle, level);

                animType = ShowAnimGun.SIDE_GUN;
                AudioAssistant.Shot("UI_upgrade_sideGun");
                break;

            case UpgradeType.ADVANCE_GUN:
                level = dataVehicle.levelAdvanceGun;

                // Follows the side gun pattern: diamonds at AdvanceGunUnlockCostGem for level 0,
                // coins from quantityCoinUpgradeAdvanceGun[level] afterwards.
                if (level == 0)
                {
                    priceUpgrade = shopVehicle.AdvanceGunUnlockCostGem;
                    if (priceUpgrade > dataController.UserProfile.dataPlayer.diamond)
                    {
                        AudioAssistant.Shot("crashed_countdown");
                        dataController.popUpManager.ShowAskQuestion(
                            Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()),
                        EventMainMenuManager.instance.OnGoToShop, null);
                        return;
                    }
                    dataController.UserProfile.UpdateLevelAdvanceGunVehicle(idVehicle, 1);
                    dataController.UserProfile.UpdateDiamond(-priceUpgrade);

                    Analystics.LogSpentGem(ReasonSpentGem.buy_advanceGun, priceUpgrade);
                }
                else
                {
                    priceUpgrade = shopVehicle.quantityCoinUpgradeAdvanceGun[level];

                    if (priceUpgrade > dataController.UserProfile.dataPlayer.coin)
                    {
                        AudioAssistant.Shot("crashed_countdown");
                        if (MainMenuTutorialManager.IsFirstTimeTutorial) {
                            dataController.popUpManager.ShowComfirm("Not Enough Gold", null);
                        } else {
                            dataController.exchangecontroller.ShowPopUpExchange(priceUpgrade, TypeGift.COIN);
                        }
                        return;
                    }
                    dataController.UserProfile.UpdateLevelAdvanceGunVehicle(idVehicle, 1);
                    dataController.UserProfile.UpdateCoin(-priceUpgrade);

                    Analystics.LogSpentCoinUpdateCar(ReasonSpentCoin.upgrade_car, idVehicle, "advance_gun", priceUpgrade);
                }

                Analystics.LogUpgradeAdvanceGun(idVehicle, level);
                animType = ShowAnimGun.ADVANCE_GUN;
                AudioAssistant.Shot("UI_upgrade_sideGun");
                break;
        }

        // Redraws this car's guns with the animation chosen above, then refreshes the gun sets and
        // the panel so the new levels and prices show.
        UpdateStateGunCurrentCar(animType);
        InitState();
    }

    /// <summary>
    /// Diamond cars are unlocked and paid for right here. In-app cars only start a store purchase
    /// here, and their page is redrawn in OnBoughtCarDone once the in-app controller reports the
    /// package.
    /// </summary>
    public void OnClickBuyButton()
    {
        switch (shopVehicle.typeUnlock)
        {
            case TypeUnlockVehicle.DIAMOND:
                int priceGem = shopVehicle.PriceCarGem;
                if (priceGem > dataController.UserProfile.dataPlayer.diamond)
                {
                    FunctionHelper.ShowDebug("thoi thoi da ngheo con thich mua xe xin!");
                    dataController.popUpManager.ShowAskQuestion(
                       Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()),
                        EventMainMenuManager.instance.OnGoToShop, null);
                    return;
                }

                Analystics.LogBuyCar(shopVehicle.id);
                Analystics.LogSpentGem(ReasonSpentGem.buy_car, priceGem);

                dataController.UserProfile.UnlockACar(shopVehicle.id);
                dataController.UserProfile.UpdateDiamond(-priceGem);
                garageViewer.SetStateUnlockCar(currentIndex, true);
                // Passes ShowAnimGun.MAIN_GUN, the same value used after a main gun upgrade.
                UpdateStateGunCurrentCar(ShowAnimGun.MAIN_GUN);

                AudioAssistant.Shot("UI_unlock_car");
                InitState();
                break;

            case TypeUnlockVehicle.IN_APP:
                dataController.inAppController.BuyProductID(
                 StringHelper.listPackageIdNonConsumable[shopVehicle.indexStringPackageNonConsume]);
                break;
        }
    }

    void OnBoughtCarDone(int index)
    {
        // Purchases for any package other than the current car's are ignored, so a gun-set package
        // does not mark this car unlocked. The method changes no profile data itself; it only
        // redraws the current car.
        if (shopVehicle.indexStringPackageNonConsume != index) return;
        garageViewer.SetStateUnlockCar(currentIndex, true);
        UpdateStateGunCurrentCar(ShowAnimGun.MAIN_GUN);
        AudioAssistant.Shot("UI_unlock_car");
        InitState();
    }

    void OnBoughtGunDone(int index)
    {
        List<ShopDataGunSet> list = dataController.dataInput.listDataGunSet;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].indexStringPackageNonConsume == index)
            {
                dataController.UserProfile.UpdateIndexGunSet(shopVehicle.id, (IndexGunSet)index);
                break;
            }
        }
    }

    /// <summary>
    /// Reads the inventory from the profile again instead of using the cached dataVehicle. Weapon
    /// ids and bullet counts come from dataUpdateVehicle, keyed by the equipped gun set and each
    /// gun's level.
    /// </summary>
    void UpdateStateGunCurrentCar(ShowAnimGun animType)
    {
        VehicleInventory vehicle = dataController.UserProfile.GetDataVehicle(shopVehicle.id);
        int levelMainBullet = vehicle.levelMachineGun;
        int levelSideBullet = vehicle.levelExtraGun;
        IndexGunSet indexGunSet = vehicle.indexGunAdvance;
        int mainBulletCount = dataController.dataInput.dataUpdateVehicle.GetMainBulletCount(indexGunSet, levelMainBullet);
        int sideBulletCount = dataController.dataInput.dataUpdateVehicle.GetSideBulletCount(indexGunSet, levelSideBullet);

        garageViewer.SetStateGunUnlockedCar(currentIndex,
                    (int)indexGunSet,
                    dataController.dataInput.dataUpdateVehicle.GetIdWeapon(indexGunSet, levelMainBullet),
                    dataController.dataInput.dataUpdateVehicle.GetIdWeapon(indexGunSet, levelSideBullet),
                    levelSideBullet,
                    mainBulletCount, sideBulletCount,
                    animType
                    );
    }

    #endregion

    #region 3.Choose set gun

    /// <summary>
    /// Returns the loading label until the in-app controller is initialized, then the store price
    /// of the package at index in listPackageIdNonConsumable.
    /// </summary>
    public string GetPriceInApp(int index)
    {
        if (!dataController.inAppController.IsInitialized())
            return Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
        return dataController.inAppController.CheckPrice(StringHelper.listPackageIdNonConsumable[index]);
    }

    /// <summary>
    /// Choosing a locked set only previews it and changes nothing; the preview shows when the
    /// remote config show_gun_demo is true, which is the default. Choosing the set already equipped
    /// does nothing.
    /// </summary>
    public void ChooseGunSet(int index)
    {
        bool isGunSetUnlock = dataController.UserProfile.IsThisGunSetUnlocked(dataController.dataInput.listDataGunSet[index].id);


        //Kiem tra xem set nay co mo khoa ko
        if (!isGunSetUnlock)
        {
            //Show gun demo
            if (RocketRemoteConfig.GetBoolConfig("show_gun_demo", true))
            {
                AudioAssistant.Shot("UI_main_car");
                int idVehicle = dataController.dataInput.listDataVehicle[currentIndex].id;
                garageViewer.ShowDemoGun(idVehicle, index);
            }
            return;
        }

        //Kiemtra xem co phai set vua duoc Equip hay khong
        if (index == (int)dataVehicle.indexGunAdvance)
        {
            return;
        }
        AudioAssistant.Shot("UI_main_car");
        // The list position is cast to IndexGunSet and compared with indexGunAdvance above, so
        // listDataGunSet must be ordered to match that enum.
        dataController.UserProfile.UpdateIndexGunSet(shopVehicle.id,
            (IndexGunSet)index);
        // Rebuilds every car page, not only the current one, then the panel.
        SetStateUnlockAllCar();
        InitStateCar();
    }

    /// <summary>
    /// Sets that are already unlocked are ignored. Diamond sets are unlocked and paid for here, and
    /// then the gun-set prices are redrawn; the car panel is not refreshed. In-app sets only start
    /// the store purchase.
    /// </summary>
    public void BuyGunSet(int index)
    {
        bool isGunSetUnlocked = dataController.UserProfile.IsThisGunSetUnlocked(dataController.dataInput.listDataGunSet[index].id);

        //Kiem tra xem set nay co mo khoa ko
        if (isGunSetUnlocked) return;

        ShopDataGunSet gunSet = dataController.dataInput.listDataGunSet[index];
        switch (gunSet.typeUnlock)
        {
            case TypeUnlockVehicle.DIAMOND:
                int priceGem = dataController.dataInput.listDataGunSet[index].priceDiamond;
                int gemCount = dataController.UserProfile.dataPlayer.diamond;
                if (priceGem > gemCount)
                {
                    dataController.popUpManager.ShowAskQuestion(
                        Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()),
                        EventMainMenuManager.instance.OnGoToShop, null);
                    return;
                }

                dataController.UserProfile.UnlockGunSet(dataController.dataInput.listDataGunSet[index].id);
                dataController.UserProfile.UpdateDiamond(-priceGem);
                InitStateGunSet();
                break;

            case TypeUnlockVehicle.IN_APP:
                dataController.inAppController.BuyProductID(StringHelper.listPackageIdNonConsumable[gunSet.indexStringPackageNonConsume]);
                break;
        }
    }

    #endregion

    #region 4.Choose skin

    /// <summary>
    /// Locked skins and the skin already equipped are both ignored. index must lie within
    /// listStateUnlockSkin.
    /// </summary>
    public void ChooseSkin(int index)
    {
        bool isSkinUnlocked = dataVehicle.listStateUnlockSkin[index];
        if (!isSkinUnlocked)
        {
            return;
        }

        if (index == dataVehicle.currentSkin)
        {
            return;
        }
        AudioAssistant.Shot("UI_main_car");
        dataController.UserProfile.UpdateCurrentSkin(shopVehicle.id, index);
        // Maps the car's id through HASH_ID_VEHICLE, the same table CurrentCarSelectIndex uses,
        // before handing it to InitSkin.
        int idVehicle = DataConfig.HASH_ID_VEHICLE[shopVehicle.id];
        garageViewer.InitSkin(idVehicle, dataVehicle.currentSkin);

        InitStateCar();
    }

    /// <summary>
    /// Buys a locked skin for listQuantityGemUnlockSkin[index] diamonds. It unlocks the skin but
    /// does not equip it; the player must still pick it through ChooseSkin.
    /// </summary>
    public void BuySkin(int index)
    {
        bool isSkinUnlocked = dataVehicle.listStateUnlockSkin[index];
        if (isSkinUnlocked)
        {
            return;
        }
        int priceGem = shopVehicle.listQuantityGemUnlockSkin[index];
        int gemCount = dataController.UserProfile.dataPlayer.diamond;
        if (priceGem > gemCount)
        {
            dataController.popUpManager.ShowAskQuestion(
                       Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()),
                        EventMainMenuManager.instance.OnGoToShop, null);
            return;
        }

        dataController.UserProfile.UpdateUnlockSkin(shopVehicle.id, index);
        dataController.UserProfile.UpdateDiamond(-priceGem);
        InitStateCar();
    }
    #endregion
}
