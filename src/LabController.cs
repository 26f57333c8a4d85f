
/// <summary>
/// Runs the lab screen, where pick-up items are leveled with coins. InitConstant fetches the
/// LabView on the same object, hands it the pick-up list and this controller, and then InitState
/// draws every item. Items are addressed by their position in dataInput.listDataPickUp, and each
/// upgrade cost array's length is the item's maximum level. After any coin change the notify badges
/// of all items are recomputed, since affordability depends on the shared coin balance.
/// </summary>
public class LabController : AbsMainMenuController
{
    private LabView labViewer;

    public override void InitConstant()
    {
        base.InitConstant();
        labViewer = GetComponent<LabView>();
        labViewer.InitConstant(dataController.dataInput.listDataPickUp, this);
        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        for (int i = 0; i < dataController.dataInput.listDataPickUp.Count; i++)
        {
            InitInformation(i);
        }
        SetStateNotify();
    }

    /// <summary>
    /// Reads the price at the current level, so the item must be below its maximum; InitPrice
    /// disables the button at max. With too few coins it plays a failure sound, opens the exchange
    /// popup with the full price and changes nothing.
    /// </summary>
    public void UpgradeItem(int index)
    {
        ShopDataPickUp dataShopPickUp = dataController.dataInput.listDataPickUp[index];
        PickupInventory dataInventoryPickUp = dataController.UserProfile.GetDataPickUp(dataShopPickUp.id);
        long quantity = dataShopPickUp.quanityCoinUpgrade[dataInventoryPickUp.level];
        if (quantity > dataController.UserProfile.dataPlayer.coin)
        {
            AudioAssistant.Shot("crashed_countdown");
            dataController.exchangecontroller.ShowPopUpExchange(quantity, TypeGift.COIN);
            return;
        }

        AudioAssistant.Shot("UI_Lab_Upgrade_Success");

        // Logged before the level changes, so analytics receive the level the item had when it was
        // bought.
        Analystics.LogSpentCoinUpdatePickUp(ReasonSpentCoin.upgrade_lab, (IdPickUp)dataShopPickUp.id, quantity);
        Analystics.LogUpgradeLab(dataShopPickUp.id, dataInventoryPickUp.level);

        dataController.UserProfile.UpdateLevelPickUp(dataShopPickUp.id, 1);
        dataController.UserProfile.UpdateCoin(-quantity);
        // Only this item is redrawn, but every badge is refreshed because the coin balance
        // dropped.
        InitInformation(index);
        SetStateNotify();
    }

    private void InitInformation(int index)
    {
        string level;

        ShopDataPickUp dataShopPickUp = dataController.dataInput.listDataPickUp[index];
        bool isUnlocked = dataController.UserProfile.IsThisPickUpUnlocked(dataShopPickUp.id);
        labViewer.InitStateUnlock(index, isUnlocked);

        // Locked items show only their reached level and skip the price setup.
        if (!isUnlocked)
        {
            labViewer.InitState(index, dataShopPickUp.levelReached);
            return;
        }

        PickupInventory dataInventoryPickUp = dataController.UserProfile.GetDataPickUp(dataShopPickUp.id);
        level = string.Format("<size=35><color=white>{0}</color></size>/{1}", dataInventoryPickUp.level, dataShopPickUp.quanityCoinUpgrade.Length);
        // The fill is the level divided by the maximum: level 2 of 5 gives 0.4 and the label 2/5.
        float percentLvl = (float)dataInventoryPickUp.level / (float)dataShopPickUp.quanityCoinUpgrade.Length;
        labViewer.InitState(index, percentLvl, level);
        InitPrice(index);
    }

    private void InitPrice(int index)
    {
        bool isMax = false;
        string price;
        ShopDataPickUp dataShopPickUp = dataController.dataInput.listDataPickUp[index];
        PickupInventory dataInventoryPickUp = dataController.UserProfile.GetDataPickUp(dataShopPickUp.id);
        // At the maximum level there is no next price, so the localized max label is shown and the
        // button is disabled.
        isMax = dataInventoryPickUp.level == dataShopPickUp.quanityCoinUpgrade.Length;
        long quantity = 0;
        if (!isMax)
        {
            quantity = dataShopPickUp.quanityCoinUpgrade[dataInventoryPickUp.level];
        }
        price = isMax ? Localization.Get(KeyLocalizationConfig.shop_car_lb_max.ToString()) : string.Format("{0} <sprite=\"money\" index=0>", Utils.RoundBigNumber(quantity));
        labViewer.SetPrice(index, isMax, price);
    }

    /// <summary>
    /// A badge is on only for an unlocked item below its maximum whose next price fits the current
    /// coin balance.
    /// </summary>
    private void SetStateNotify()
    {
        bool isEnoughMoney = false;
        long playerMoney = dataController.UserProfile.dataPlayer.coin;
        for (int i = 0; i < dataController.dataInput.listDataPickUp.Count; i++)
        {
            ShopDataPickUp dataShopPickUp = dataController.dataInput.listDataPickUp[i];
            // lock state
            if (!dataController.UserProfile.IsThisPickUpUnlocked(dataShopPickUp.id))
            {
                labViewer.SetStateNotify(i, false);
            }
            else
            {
                PickupInventory dataInventoryPickUp = dataController.UserProfile.GetDataPickUp(dataShopPickUp.id);
                if (dataInventoryPickUp.level < dataShopPickUp.quanityCoinUpgrade.Length)
                {
                    long quantity = dataShopPickUp.quanityCoinUpgrade[dataInventoryPickUp.level];
                    isEnoughMoney = quantity <= playerMoney;
                }
                else
                {
                    isEnoughMoney = false;
                }
                labViewer.SetStateNotify(i, isEnoughMoney);
            }
        }
    }

    /// <summary>
    /// Shows the item's name and description in the info box and plays the select sound.
    /// </summary>
    public void OnChoose(int index)
    {
        string information = string.Empty;
        ShopDataPickUp dataShopPickUp = dataController.dataInput.listDataPickUp[index];
        information = string.Format("<size=20><color=black>{0}</color></size>\n<i>{1}</i>", dataShopPickUp.nameItem, dataShopPickUp.content);
        labViewer.ChooseItem(information);
        AudioAssistant.Shot("UI_OK_Back");
    }
}
