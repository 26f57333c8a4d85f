/*
 * Builds and drives the gem shop screen. InitConstant clones each pack prefab a given number of
 * times under its own parent transform and keeps the clones in four lists. It also creates one
 * freeze-pack controller, parented beside the special packs. After that the controller reaches
 * every card only by its list index, and the setters below pass sprites, texts, prices, amounts
 * and visibility to the card at that index. InitConstant must run first: the lists start empty,
 * and any index at or beyond a list's count throws ArgumentOutOfRangeException. UpdateLayout
 * switches the content size fitter off and back on so the scroll content is re-measured after
 * cards change.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;



public class GemShopView : MonoBehaviour
{

    [SerializeField] private ShopElementBigPack shopBigPackElement;
    [SerializeField] private ShopElementMiniPack shopSmallPackElement;
    [SerializeField] private ShopElementSpecialPack shopSpeacialPackElement;
    [SerializeField] private ShopElementMiddlePack shopMiddlePackElement;
    [SerializeField] private FreezerPackController prefabFreezePackController;
    /// <summary>
    /// Runtime clone of prefabFreezePackController, created in InitConstant. It stays null until
    /// then, so every freeze-pack method here depends on InitConstant having run.
    /// </summary>
    private FreezerPackController freezePackController;


    [SerializeField] private Transform transParentBigPack;
    [SerializeField] private Transform transParentSmallPack;
    [SerializeField] private Transform transParentSpecialPack;
    [SerializeField] private Transform transParentMiddlePack;
    /// <summary>
    /// Switched off and on by I_UpdateLayout to force the content to be re-measured.
    /// </summary>
    [SerializeField] private ContentSizeFitter layoutFiler;

    /// <summary>
    /// Its world position is the start point of the currency fly-out in ShowCurrency.
    /// </summary>
    [SerializeField] private Transform contentShowReward;

    [SerializeField] private ContentScaler contentScaler;
    
    /// <summary>
    /// Each list holds clones in creation order, so list position i is the card that the controller
    /// addresses as index i. Each clone is appended as the last child of its parent, so list order
    /// also matches on-screen order.
    /// </summary>
    private List<ShopElementBigPack> listBigPackElement = new List<ShopElementBigPack>();
    private List<ShopElementMiniPack> listMiniPackElement = new List<ShopElementMiniPack>();
    private List<ShopElementSpecialPack> listSpecialPackElement = new List<ShopElementSpecialPack>();
    private List<ShopElementMiddlePack> listMiddlePackElement = new List<ShopElementMiddlePack>();
        
    private GemShopController controller;

#region API
    /// <summary>
    /// The lists are never cleared, so a second call appends more cards instead of replacing them.
    /// A count of zero creates no card of that kind.
    /// </summary>
    public void InitConstant(GemShopController controller, int numberBigPack, int numberMiniPack, int numberSpecialPack, int numberMiddlePack)
    {
        this.controller = controller;
        contentScaler.Init();
        freezePackController = Instantiate(prefabFreezePackController);
        freezePackController.InitConstant(controller);
        // The freeze pack is added before the special cards under the same parent, so it comes
        // before them among that parent's children. Passing false keeps the prefab's local
        // position and scale, so the layout group places the card.
        freezePackController.transform.SetParent(transParentSpecialPack, false);

        for (int i = 0; i < numberBigPack; i++)
        {
            ShopElementBigPack newElement = Instantiate(shopBigPackElement);
            // false keeps the prefab's local transform values instead of preserving its world
            // position.
            newElement.transform.SetParent(transParentBigPack, false);
            listBigPackElement.Add(newElement);
        }

        for (int i = 0; i < numberMiniPack; i++)
        {
            ShopElementMiniPack newElement = Instantiate(shopSmallPackElement);
            newElement.transform.SetParent(transParentSmallPack, false);
            listMiniPackElement.Add(newElement);
        }

        for(int i =0; i < numberSpecialPack; i++)
        {
            ShopElementSpecialPack newElement = Instantiate(shopSpeacialPackElement);
            newElement.transform.SetParent(transParentSpecialPack, false);
            listSpecialPackElement.Add(newElement);
        }

        for(int i =0; i < numberMiddlePack; i++)
        {
            ShopElementMiddlePack newElement = Instantiate(shopMiddlePackElement);
            newElement.transform.SetParent(transParentMiddlePack, false);
            listMiddlePackElement.Add(newElement);
        }

    }

    public void InitConstantBigPack(int index,
        GemShopController controller,
        Sprite backGround,
        string tittleName,
        string Description,
        KeyLocalizationConfig keyTitleName,
        KeyLocalizationConfig keyDes)
    {
        // The card stores the same index, and its buy button reports that index back to the
        // controller.
        listBigPackElement[index].InitConstant(index,controller, backGround, tittleName, Description,keyTitleName, keyDes);

    }

    public void InitConstantMiniPack(int index,
                                GemShopController controller,
                                Sprite avatar)
    {
        listMiniPackElement[index].InitConstant(index, controller, avatar);
    }

    public void InitConstantSpecialPack(int index,
                                GemShopController controller,
                                Sprite backGround,
                                Sprite sprReward,
                                string tittleName,
                                string Description,
                                KeyLocalizationConfig keyTitleName,
                                KeyLocalizationConfig keyDes,
                                bool isOneTimeOffer)
    {
        listSpecialPackElement[index].InitConstant(index, controller, backGround, sprReward, tittleName,Description,keyTitleName,keyDes, isOneTimeOffer);
    }

    public void InitConstantMiddlePack(int index,
                                GemShopController controller,
                                Sprite avatar)
    {
        listMiddlePackElement[index].InitConstant(index, controller, avatar);
    }

    /// <summary>
    /// Re-binds the freeze pack to a controller. InitConstant has already done this once for the
    /// same instance.
    /// </summary>
    public void InitConstantFreezePack(GemShopController controller)
    {
        freezePackController.InitConstant(controller);
    }

    /// <summary>
    /// The card shows percentSale as given and also subscribes to the special-offer countdown
    /// event.
    /// </summary>
    public void SetActiveSalePack(int index, string percentSale)
    {
        listSpecialPackElement[index].SetActiveStateSale(percentSale);
    }
    
    public void SetDeactiveSalePack(int index)
    {
        listSpecialPackElement[index].SetDeactiveStateSale();
    }
    
    public void SetAmountReceivedMini(int index, int amount)
    {
        string amountFormated = Utils.RoundBigNumber(amount);
        listMiniPackElement[index].SetAmountReceive(amountFormated);
    }

    public void SetAmountReceivedMiddle(int index, int amount)
    {
        string amountFormated = Utils.RoundBigNumber(amount);
        listMiddlePackElement[index].SetAmountReceive(amountFormated);
    }

    public void SetAmountReceivedSpecial(int index,  int amount, bool isHaveBonus, int amountCoinBonus)
    {
        // An amount of -1 means unlimited and is shown as an infinity sign; any other value goes
        // through Utils.RoundBigNumber. The bonus string is always formatted, but the card shows
        // it only when isHaveBonus is true.
        string amountFommat = amount == -1 ? "∞" : Utils.RoundBigNumber(amount);
        listSpecialPackElement[index].SetAmountReceive(amountFommat, isHaveBonus, Utils.RoundBigNumber(amountCoinBonus));
    }

    /// <summary>
    /// Passing false hides the whole card GameObject, not just its button.
    /// </summary>
    public void SetStateBigAvailable(int index, bool isAllow)
    {
        listBigPackElement[index].SetStateActive(isAllow);
    }

    public void SetStateMiniAvailable(int index, bool isAllow)
    {
        listMiniPackElement[index].SetStateActive(isAllow);
    }

    public void SetStateMiddleAvailable(int index, bool isAllow)
    {
        listMiddlePackElement[index].SetStateActive(isAllow);
    }

    public void SetStateSpecialAvailable(int index, bool isAllow)
    {
        listSpecialPackElement[index].SetStateActive(isAllow);
    }
    /// <summary>
    /// Handle to the running layout coroutine, so a repeated call restarts the toggle instead of
    /// overlapping it.
    /// </summary>
    private Coroutine coUpdateLayout;
    public void UpdateLayout()
    {
        // If the previous run is stopped during its wait, the fitter stays disabled until the new
        // run turns it back on after its own wait.
        if(coUpdateLayout != null)
        {
            StopCoroutine(coUpdateLayout);
        }
        coUpdateLayout = StartCoroutine(I_UpdateLayout());
    }

    IEnumerator I_UpdateLayout()
    {
        // Turning the fitter off and on after the wait from Yielders.Get(0.1f) makes it size the
        // content again once the children have changed.
        layoutFiler.enabled = false;
        yield return Yielders.Get(0.1f);
        layoutFiler.enabled = true;
    }

    public void SetBigLimitedAmount(int index, bool isHaveLimit, string amount)
    {
        listBigPackElement[index].SetLimitAmount(isHaveLimit, amount);
    }

    public void ShowCurrency(Sprite Spr, GameObject fxObj, TypeGift typeGift)
    {
        // The currency effect travels from contentShowReward to the transform that
        // EventGlobalManager returns for typeGift.
        DataController.instance.SpawnCurrency(Spr, fxObj, contentShowReward.position, EventGlobalManager.Instance.OnGetRewardTransform(typeGift).position, 3);
    }

    public void InitStateFreezePack()
    {
        freezePackController.InitState();
    }

    public void InitPriceFreezePack(string price)
    {
        freezePackController.InitPrice(price);
    }

    /// <summary>
    /// Prices arrive already formatted and replace the loading label that each card set in its
    /// InitConstant.
    /// </summary>
    public void InitPriceBig(int index, string price)
    {
        listBigPackElement[index].InitPrice(price);
    }

    public void InitPriceMini(int index, string price)
    {
        listMiniPackElement[index].InitPrice(price);
    }

    public void InitPriceMiddle(int index, string price)
    {
        listMiddlePackElement[index].InitPrice(price);
    }

    public void InitPriceSpecial(int index, string price)
    {
        listSpecialPackElement[index].InitPrice(price);
    }
    #endregion

}
