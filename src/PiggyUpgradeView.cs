/*
 * Shows the piggy upgrade offer for PiggyUpgradeController. It displays the current and next level
 * with their gem value, cooldown hours and Spine skin, plus a buy button that stays disabled and
 * reads Loading until a price arrives. Each Init adds MoveDetail to BackObj's hide delegate and
 * listens for OPEN_SHOP, which removes it again; OnDisable undoes both. Hiding the popup therefore
 * normally leads to panel 18, unless the shop was opened in between.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class PiggyUpgradeView : MonoBehaviour
{
    public SkeletonGraphic skeletonAnimation_CurrentPig;
    public SkeletonGraphic skeletonAnimation_NewPig;
    public NameSkinPiggy[] skinsPig;

    private PiggyUpgradeController controller;

    [Header("UI")]
    public Text currentLevel_Txt;
    public Text valueRewardCurrent_Txt;
    public Text timeCoolDownCurrent_Txt;

    public Text newLevel_Txt;
    public Text valueRewardNew_Txt;
    public Text timeCoolDownNew_Txt;

    public Button btnUpgrade;
    public Text price_Txt;

    BackObj backObj;
    private Action<object> onOpenShop;
	
    #region Unity_Method
    private void Awake()
    {
        backObj = GetComponent<BackObj>();
    }
    //Remove Pair Event
    private void RemovePopUpHide() {
        backObj.delegateOnThisPopUpHide -= MoveDetail;
    }
    public void Init(PiggyUpgradeController controller)
    {
        this.controller = controller;
        EventDispatcherExtension.RegisterListener(this, EventID.OPEN_SHOP, onOpenShop = (sender) => { RemovePopUpHide(); });
        backObj.delegateOnThisPopUpHide += MoveDetail;
        // Old click handlers are dropped and the button stays locked until ActiveUpgrade runs
        // after a valid price.
        btnUpgrade.onClick.RemoveAllListeners();
        btnUpgrade.interactable = false;
        price_Txt.text = "Loading";
    }
    private void OnDisable()
    {
        backObj.delegateOnThisPopUpHide -= MoveDetail;
        EventDispatcherExtension.RemoveListener(this, EventID.OPEN_SHOP, onOpenShop);
    }
    private void OnDestroy()
    {
        EventDispatcherExtension.RemoveListener(this, EventID.OPEN_SHOP, onOpenShop);
    }
    #endregion
    #region Display
    public void ActiveUpgrade()
    {
        btnUpgrade.interactable = true;
        btnUpgrade.onClick.RemoveAllListeners();
        btnUpgrade.onClick.AddListener(OnClickUpgrade);
    }
    public void ShowCurrentPack(int level, float valueReward, float timeCoolDown)
    {
        // Levels are zero-based, so level 0 is shown as LV.1.
        currentLevel_Txt.text = "LV." + (level + 1).ToString();
        valueRewardCurrent_Txt.text = valueReward.ToString();
        timeCoolDownCurrent_Txt.text = timeCoolDown.ToString() + " HR";

        // The level passed in indexes skinsPig, so it must be within that array.
        skeletonAnimation_CurrentPig.initialSkinName = skinsPig[level].skinName;
        skeletonAnimation_CurrentPig.Initialize(true);
        skeletonAnimation_CurrentPig.Skeleton.SetSkin(skinsPig[level].skinName);
    }
    public void ShowNewPack(int level, float valueReward, float timeCoolDown)
    {
        newLevel_Txt.text = "LV." + (level + 1).ToString();
        valueRewardNew_Txt.text = valueReward.ToString();
        timeCoolDownNew_Txt.text = timeCoolDown.ToString() + " HR";

        skeletonAnimation_NewPig.initialSkinName = skinsPig[level].skinName;
        skeletonAnimation_NewPig.Initialize(true);
        skeletonAnimation_NewPig.Skeleton.SetSkin(skinsPig[level].skinName);
    }
    public void SetPrice(string price)
    {
        price_Txt.text = price;
    }
    #endregion
    #region Event
    public void OnClickUpgrade()
    {
        controller.BuyPack();
    }
    public void Close()
    {
        // Hides the popup through BackObj; the controller calls this after a matching purchase.
        backObj.DoOff();
    }
    public void MoveDetail()
    {
        EventMainMenuManager.instance.OnClickOpenExtraPanel(18, false);
    }
    #endregion
}

#region SubClass
/// <summary>
/// Serializable holder for one Spine skin name; both pig views index arrays of it by piggy level.
/// </summary>
[Serializable]
public class NameSkinPiggy
{
    [SpineSkin] public string skinName;
}
#endregion
