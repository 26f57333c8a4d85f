/*
 * Runs the piggy upgrade offer. It maps the current piggy level to an in-app pack, asks the in-app
 * controller for that pack's price, and has PiggyUpgradeView show the current and next level side
 * by side. Buying goes through BuyPack, and the result comes back through OnBoughtItemNonConsume,
 * which is subscribed in InitConstant and removed in OnDestroy. A matching purchase upgrades the
 * piggy, closes this view and opens panel 20.
 */
using UnityEngine;

public class PiggyUpgradeController : AbsExtraScreenController
{
    private PiggyUpgradeView view;

    private PiggyInappIndex currentPack;
    
    //logic
    public override void InitConstant()
    {
        base.InitConstant();
        view = GetComponent<PiggyUpgradeView>();
        InitState();
        dataController.inAppController.OnBoughtItemNonConsume += UpgradeSuccess;
    }
    private void OnDestroy()
    {
        dataController.inAppController.OnBoughtItemNonConsume -= UpgradeSuccess;
    }
    public override void InitState()
    {
        view.Init(this);
        base.InitState();

        int levelPigLoaded = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        // Level 0 selects pack_01 and level 1 selects pack_02; any other level keeps the previous
        // currentPack.
        switch (levelPigLoaded) {
            case 0:
                currentPack = PiggyInappIndex.pack_01;
                break;
            case 1:
                currentPack = PiggyInappIndex.pack_02;
                break;
        }
        // If the store is not ready yet, the price is fetched later through OnInitDone; until then
        // the view shows Loading with the button disabled.
        if (!dataController.inAppController.IsInitialized())
        {
            dataController.inAppController.OnInitDone += GetPrice;
        }
        else
        {
            GetPrice();
        }

        SetUpPack();
    }
    public void SetUpPack()
    {
        int levelCurrentUnlocked = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        view.ShowCurrentPack(levelCurrentUnlocked, PiggyController.Instance.dataPiggy[levelCurrentUnlocked].gemValue, PiggyController.Instance.dataPiggy[levelCurrentUnlocked].cooldown);
        // The next level is clamped to the last dataPiggy index, so at the top level both panels
        // show the same level.
        if (levelCurrentUnlocked < PiggyController.Instance.dataPiggy.Count - 1)
        {
            levelCurrentUnlocked++;
        }
        view.ShowNewPack(levelCurrentUnlocked, PiggyController.Instance.dataPiggy[levelCurrentUnlocked].gemValue, PiggyController.Instance.dataPiggy[levelCurrentUnlocked].cooldown);
    }
    private void GetPrice()
    {
        string price = dataController.inAppController.CheckPrice(StringHelper.listPackageIdNonConsumable[(int)currentPack]);
        // A null or empty price leaves the upgrade button disabled.
        if (price != null && price != string.Empty)
        {
            view.SetPrice(price);
            view.ActiveUpgrade();
        }
    }
    public void BuyPack()
    {
        dataController.inAppController.BuyProductID(StringHelper.listPackageIdNonConsumable[(int)currentPack]);
    }
    public void UpgradeSuccess(int indexPack)
    {
        // Purchases of other packs are ignored; after a match, currentPack moves to the next enum
        // value.
        if(indexPack == (int)currentPack)
        {
            PiggyController.Instance.UpgradePiggy();
            view.Close();
            EventMainMenuManager.instance.OnClickOpenExtraPanel(20, false);
            currentPack += 1;
        }
    }
    public void UpgradeFail()
    {
        
    }
}
