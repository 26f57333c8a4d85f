/*
 * Sells one car as a non-consumable in-app product, selected by indexPackageNonConsumeCar in the
 * non-consumable ID list. InitConstant shows the price, or a localized loading label when the
 * purchase service is not yet initialized, and subscribes to non-consumable completion. A matching
 * completion refreshes the lobby's buy-car button and hides the popup. OnDestroy logs whether car
 * 17 is unlocked and unsubscribes.
 */
using UnityEngine;

public class PopUpBuyCarController : AbsExtraScreenController
{
    private PopUpBuyCarView popUpBuyCarView;

    /// <summary>
    /// Indexes the product ID list and is compared with the index reported when a purchase
    /// completes.
    /// </summary>
    public int indexPackageNonConsumeCar;

    public override void InitConstant()
    {
        base.InitConstant();
        popUpBuyCarView = GetComponent<PopUpBuyCarView>();
        popUpBuyCarView.InitConstant(this);
        popUpBuyCarView.SetPrice(GetPrice());
        dataController.inAppController.OnBoughtItemNonConsume += OnBuyDone;
    }

    private void OnDestroy()
    {
        Analystics.LogNewCar(dataController.UserProfile.IsThisCarUnlock(17) ? NewCarState.NewCarUnlock : NewCarState.NewCarInactivate);
        dataController.inAppController.OnBoughtItemNonConsume -= OnBuyDone;
    }

    private string GetPrice()
    {
        if (dataController.inAppController.IsInitialized())
        {
            return dataController.inAppController.CheckPrice(StringHelper.listPackageIdNonConsumable[indexPackageNonConsumeCar]);
        }
        return Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
    }

    public void OnClickBuyPack()
    {
        dataController.inAppController.BuyProductID(StringHelper.listPackageIdNonConsumable[indexPackageNonConsumeCar]);
    }

    private void OnBuyDone(int index)
    {
        if (index != indexPackageNonConsumeCar)
        {
            return;
        }
        // Casts the LOBBY_DETAIL entry of the menu's screen list, so that slot must hold a
        // LobbyScreenUIController.
        LobbyScreenUIController lobbyScreenController = (LobbyScreenUIController)UISceneMenuController.instance.listMainScreenController[(int)ScreenID.LOBBY_DETAIL];
        lobbyScreenController.UpdateStateButtonPopUpBuyCar();

        gameObject.SetActive(false);
    }

}
