/*
 * Shows the piggy upgrade result for the current level. Once InitConstant has hooked MoveDetail
 * onto BackObj's hide delegate, hiding this popup opens panel 18. An OPEN_SHOP event detaches
 * MoveDetail first, so going to the shop skips that jump.
 */
using System;
using UnityEngine;

public class PiggyUpgradeDoneController : AbsExtraScreenController
{
    private PiggyUpgradeDoneView view;
    
    private BackObj backObj;
    private Action<object> onOpenShop;

    #region Unity_Method
    private void Awake()
    {
        backObj = GetComponent<BackObj>();
        view = GetComponent<PiggyUpgradeDoneView>();
        // The lambda is kept in onOpenShop so OnDestroy removes the same delegate instance.
        EventDispatcherExtension.RegisterListener(this, EventID.OPEN_SHOP, onOpenShop = (sender) => {
            backObj.delegateOnThisPopUpHide -= MoveDetail;
        });
    }
    private void OnDestroy()
    {
        EventDispatcherExtension.RemoveListener(this, EventID.OPEN_SHOP, onOpenShop);
    }
    public override void InitConstant()
    {
        base.InitConstant();
        InitState();
        backObj.delegateOnThisPopUpHide += MoveDetail;
    }
    #endregion

    #region Display
    public override void InitState()
    {
        base.InitState();

        int currentLevel = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        view.Show(currentLevel, PiggyController.Instance.dataPiggy[currentLevel].gemValue, PiggyController.Instance.dataPiggy[currentLevel].cooldown);
    }
    #endregion
    #region Event
    public void MoveDetail()
    {
        EventMainMenuManager.instance.OnClickOpenExtraPanel(18, false);
    }
    #endregion
}
