/*
 * Drives the crew (drone) screen. It builds the view from the drone shop list, then repaints each
 * drone's lock state, rank pips, price label and affordability badge from the user profile.
 * InitConstant wires the view and subscribes to PlayerPrefManager.UpdateData so the chest badge
 * follows gold cash, and OnDestroy removes that handler. An upgrade repaints one row through
 * InitStateDrone and then every badge. Opening a chest reruns the full InitState, which also
 * reorders the list. View rows are addressed by their position in listDataDrone, so that list's
 * order ties controller and view together.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
public class CrewController : AbsMainMenuController
{
    private CrewView crewViewer;
    public override void InitConstant()
    {
        base.InitConstant();
        crewViewer = GetComponent<CrewView>();
        // The view must create its rows before InitState runs, because every later call indexes
        // those rows.
        crewViewer.InitConstant(dataController.dataInput.listDataDrone, this);
        PlayerPrefManager.UpdateData += UpdateNotifyOpenChest;
        // The event only reports later changes, so the badge is set once here by hand.
        UpdateNotifyOpenChest(USER_DATA_SIMPLE.GOLD_CASH);
        InitState();
    }
    private void OnDestroy()
    {
        PlayerPrefManager.UpdateData -= UpdateNotifyOpenChest;
    }
    /// <summary>
    /// Locked drones only get the gray locked look. For an unlocked drone the label is chosen in
    /// this order: the maxed text when the current rank equals data.maxRank, the open-box text when
    /// the current rank has reached the inventory's rankMax, otherwise the coin cost at the
    /// inventory level. For example, with rankMax 2, current rank 2 and maxRank 5, the label is
    /// open-box and the upgrade button is disabled.
    /// </summary>
    public override void InitState()
    {
        base.InitState();
        List<ShopDataDrone> datas = dataController.dataInput.listDataDrone;
        bool isUnlockedThisOne;
        string priceTextResult = string.Empty;
        int rank = 0;
        int currentRank = 0;
        for (int i = 0; i < datas.Count; i++)
        {
            ShopDataDrone data = datas[i];
            isUnlockedThisOne = dataController.UserProfile.IsThisDroneUnlocked(data.id);
            crewViewer.SetLocked(i, isUnlockedThisOne);
            // Locked drones have no inventory entry to read, so the rest of the loop is skipped.
            if (!isUnlockedThisOne) continue;
            DroneInventory droneInventory = dataController.UserProfile.GetDataDrone(data.id);
            rank = droneInventory.rankMax;
            currentRank = droneInventory.GetCurrentRank;
            bool isReadyToOpen = currentRank == rank;
            bool isDoneUpgrade = currentRank == data.maxRank;
            priceTextResult = isDoneUpgrade ? Localization.Get(KeyLocalizationConfig.crew_maxed.ToString()) :
                isReadyToOpen ? Localization.Get(KeyLocalizationConfig.crew_open_box.ToString()) :
                string.Format("{0} <sprite=\"money\" index=0>", data.quantityCoinUpgrade[droneInventory.level]);
            crewViewer.InitProcess(i, currentRank, rank, droneInventory.GetCurrentLevelAtRank);
            crewViewer.InitPrice(i, isReadyToOpen, priceTextResult);
            // listRankDrone is indexed by rankMax - 1, so rankMax counts from 1 and a rankMax of 1
            // picks the first sprite.
            crewViewer.SetRank(i, dataController.dataResource.listRankDrone[rank - 1]);
        }
        // The counter shows the size of the player's inventory over the total number of drones.
        crewViewer.UpdateDroneFound(string.Format("Found: {0}/{1}", dataController.UserProfile.dataPlayer.listDroneInventory.Count, datas.Count));
        // Rows are reordered after they are painted, and the badges are refreshed last.
        OrderList();
        InitStateNotify();
    }
    private void UpdateNotifyOpenChest(USER_DATA_SIMPLE typeShow)
    {
        // Only gold cash changes can affect the chest badge, so every other update type is
        // ignored.
        if (typeShow != USER_DATA_SIMPLE.GOLD_CASH) return;
        // The threshold is the same one that OpenChestDrone checks before it spends gear.
        crewViewer.InitStateNotiOpenChest(dataController.UserProfile.dataPlayer.goldCash >= DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST);
    }
    /// <summary>
    /// A drone's badge is turned on only when the drone is unlocked, is still below its rankMax,
    /// and its cost at the current level is at most the player's coin. Locked drones are skipped
    /// and keep whatever badge alpha they had.
    /// </summary>
    private void InitStateNotify()
    {
        List<ShopDataDrone> datas = dataController.dataInput.listDataDrone;
        bool isEnough;
        long price;
        DroneInventory dataInventoryDrone;
        ShopDataDrone shopDataDrone;
        long currentCoin = dataController.UserProfile.dataPlayer.coin;
        for (int i = 0; i < datas.Count; i++)
        {
            shopDataDrone = datas[i];
            if (!dataController.UserProfile.IsThisDroneUnlocked(shopDataDrone.id)) continue;
            dataInventoryDrone = dataController.UserProfile.GetDataDrone(shopDataDrone.id);
            // At the rank cap the next step is a chest opening, not a coin upgrade, so the badge
            // is turned off.
            bool isReadyToUpdate = dataInventoryDrone.GetCurrentRank != dataInventoryDrone.rankMax;
            if (isReadyToUpdate == false)
            {
                crewViewer.InitStateNotify(i, false);
                continue;
            }
            price = shopDataDrone.quantityCoinUpgrade[dataInventoryDrone.level];
            isEnough = price <= currentCoin;
            crewViewer.InitStateNotify(i, isEnough);
        }
    }
    /// <summary>
    /// This is the InitState loop body for a single row. The cost is read only when the drone is
    /// not maxed; otherwise priceResult stays 0 and the label uses the maxed text instead.
    /// </summary>
    private void InitStateDrone(int index)
    {
        ShopDataDrone data = dataController.dataInput.listDataDrone[index];
        DroneInventory droneInventory = dataController.UserProfile.GetDataDrone(data.id);
        bool isUnlockedThisOne;
        string priceTextResult = string.Empty;
        long priceResult = 0;
        int rank = 0;
        int currentRank = 0;
        isUnlockedThisOne = dataController.UserProfile.IsThisDroneUnlocked(data.id);
        crewViewer.SetLocked(index, isUnlockedThisOne);
        if (!isUnlockedThisOne) return;
        droneInventory = dataController.UserProfile.GetDataDrone(data.id);
        rank = droneInventory.rankMax;
        currentRank = droneInventory.GetCurrentRank;
        bool isReadyToOpen = currentRank == rank;
        bool isDoneUpgrade = currentRank == data.maxRank;
        if (!isDoneUpgrade)
            priceResult = data.quantityCoinUpgrade[droneInventory.level];
        priceTextResult = isDoneUpgrade ? Localization.Get(KeyLocalizationConfig.crew_maxed.ToString()) :
            isReadyToOpen ? Localization.Get(KeyLocalizationConfig.crew_open_box.ToString()) :
            string.Format("{0} <sprite=\"money\" index=0>", Utils.RoundBigNumber(priceResult));
        crewViewer.InitProcess(index, currentRank, rank, droneInventory.GetCurrentLevelAtRank);
        crewViewer.InitPrice(index, isReadyToOpen, priceTextResult);
        crewViewer.SetRank(index, dataController.dataResource.listRankDrone[rank - 1]);
    }
    /// <summary>
    /// When the cost is more than the player's coin, it plays an error sound and opens the exchange
    /// popup for that amount, and nothing else changes. Otherwise it raises the level by one,
    /// deducts the coin, and repaints the row and then all badges.
    /// </summary>
    public void UpgradeItem(int index)
    {
        ShopDataDrone dataDrone = dataController.dataInput.listDataDrone[index];
        DroneInventory dataDroneInventory = dataController.UserProfile.GetDataDrone(dataDrone.id);
        long value = dataDrone.quantityCoinUpgrade[dataDroneInventory.level];
        if (value > dataController.UserProfile.dataPlayer.coin)
        {
            AudioAssistant.Shot(AUDIO_IN_GAME.crashed_countdown);
            dataController.exchangecontroller.ShowPopUpExchange(value, TypeGift.COIN);
            return;
        }
        // The effect is placed using the rank read before the level update.
        crewViewer.ShowFxUpgrade(index, dataDroneInventory.GetCurrentRank);
        Analystics.LogSpentCoinUpdateDrone(ReasonSpentCoin.upgrade_drone, (IdDrone)dataDrone.id, value);
        // This logs the level from before the upgrade, because UpdateLevelDrone runs after it.
        Analystics.LogUpgradeDrone(dataDrone.id, dataDroneInventory.level);
        dataController.UserProfile.UpdateLevelDrone(dataDrone.id, 1);
        AudioAssistant.Shot(AUDIO_IN_GAME.UI_upgrade_crew);
        dataController.UserProfile.UpdateCoin(-value);
        InitStateDrone(index);
        // Every badge is refreshed because the coin total fell, which can change whether other
        // drones are affordable.
        InitStateNotify();
    }
    /// <summary>
    /// If gold cash is short, it offers the shop through a question popup. If GetRandomIdDroneChest
    /// returns -1, it shows a confirm popup. In both cases nothing is spent. Otherwise it records
    /// the drawn id, spends the gear, and then either unlocks the drone or calls UpdateRankDrone on
    /// a drone already owned.
    /// </summary>
    public void OpenChestDrone()
    {
        int goldCash = dataController.UserProfile.dataPlayer.goldCash;
        if (goldCash < DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST)
        {
            AudioAssistant.Shot(AUDIO_IN_GAME.crashed_countdown);
            dataController.popUpManager.ShowAskQuestion(Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gear.ToString()), EventMainMenuManager.instance.OnGoToShop, null);
            return;
        }
        int idDrone = dataController.GetRandomIdDroneChest();
        if (idDrone == -1)
        {
            AudioAssistant.Shot(AUDIO_IN_GAME.crashed_countdown);
            dataController.popUpManager.ShowComfirm(Localization.Get(KeyLocalizationConfig.pop_up_confirm_open_all_crew.ToString()), null);
            return;
        }
        // The id is stored in ResultCollection before the extra panel opens.
        ResultCollection.Instance.SetIdDrone(idDrone);
        dataController.UserProfile.UpdateGoldCash(-DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST);
        Analystics.LogSpentGear(ReasonSpentGear.open_box, DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST);
        if (!dataController.UserProfile.IsThisDroneUnlocked(idDrone))
        {
            dataController.UserProfile.UnlockNewDrone(idDrone);
            EventMainMenuManager.instance.OnClickOpenExtraPanel(3, true);
            // Once the player owns two or more drones, each new unlock also shows the rate prompt
            // and the three-drone popup check.
            if (dataController.UserProfile.dataPlayer.listDroneInventory.Count >= 2)
            {
                DataController.instance.rateController.Show();
                UISceneMenuController.instance.CheckShowPopUp3Drone();
            }
        }
        else
        {
            dataController.UserProfile.UpdateRankDrone(idDrone, 1);
            EventMainMenuManager.instance.OnClickOpenExtraPanel(3, true);
        }
        AudioAssistant.Shot(AUDIO_IN_GAME.UI_setting_profile);
        Analystics.LogOpenBox();
        // The full repaint is needed because the unlocked set and the rank caps may have changed,
        // and both affect the sort order.
        InitState();
    }
    public void SelectDrone(int index)
    {
        string information = string.Empty;
        ShopDataDrone dataDrone = dataController.dataInput.listDataDrone[index];
        // The name is drawn in small black rich text, followed by the description in italics on
        // the next line.
        information = string.Format("<size=20><color=black>{0}</color></size>\n" +
                                        "<i>{1}</i>",
                                        dataDrone.nameItem,
                                        dataDrone.content);
        crewViewer.SelectDrone(index, information);
        AudioAssistant.Shot(AUDIO_IN_GAME.UI_Select_crew);
    }
    /// <summary>
    /// Builds the indices 0..n-1, sorts them with SortList, and hands the result to the view, which
    /// uses it as the sibling order.
    /// </summary>
    private void OrderList()
    {
        List<ShopDataDrone> dataDroneList = dataController.dataInput.listDataDrone;
        List<int> listOrderChoose = new List<int>();
        for (int i = 0; i < dataDroneList.Count; i++)
        {
            listOrderChoose.Add(i);
        }
        listOrderChoose.Sort(SortList);
        crewViewer.OrderList(listOrderChoose);
    }
    /// <summary>
    /// Unlocked drones come before locked ones. Among unlocked drones, the higher rankMax comes
    /// first. Remaining ties fall back to list index, which makes the order fully determined even
    /// though List.Sort is unstable. Example: A unlocked with rankMax 1 at index 0, C locked at
    /// index 1, B unlocked with rankMax 3 at index 2 gives the order B, A, C.
    /// </summary>
    private int SortList(int indexOne, int indexTwo)
    {
        List<ShopDataDrone> dataDroneList = dataController.dataInput.listDataDrone;
        int idOne = dataDroneList[indexOne].id;
        bool isUnlockedOne = dataController.UserProfile.IsThisDroneUnlocked(idOne);
        int idTwo = dataDroneList[indexTwo].id;
        bool isUnlockedTwo = dataController.UserProfile.IsThisDroneUnlocked(idTwo);
        if (isUnlockedOne.CompareTo(isUnlockedTwo) == 0)
        {
            if (isUnlockedOne)
            {
                int rankMaxOneInventory = dataController.UserProfile.GetDataDrone(idOne).rankMax;
                int rankMaxTwoInventory = dataController.UserProfile.GetDataDrone(idTwo).rankMax;
                if (rankMaxOneInventory.CompareTo(rankMaxTwoInventory) == 0) return indexOne.CompareTo(indexTwo);
                return rankMaxTwoInventory.CompareTo(rankMaxOneInventory);
            }
            return indexOne.CompareTo(indexTwo);
        }
        // For bool, true compares greater than false, so reversing the arguments puts unlocked
        // drones first.
        return isUnlockedTwo.CompareTo(isUnlockedOne);
    }
}
