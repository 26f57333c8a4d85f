/*
 * Shows the unlimited-energy offer panel, with a Spine mascot, old and new prices, discount,
 * countdown and chat text. It sends buy clicks back to the SpecialOffUnlimitController given in
 * InitConstant, which must be called first to wire the buttons.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferUnlimitView : MonoBehaviour
{
    [SerializeField]
    private Text txtTimeRemain;
    [SerializeField]
    private Text txtContentChatBox;
    [SerializeField]
    private Text txtOldPrice;
    [SerializeField]
    private Text txtNewPrice;
    [SerializeField]
    private Text txtPercentSale;
    [SerializeField]
    private Text txtContentButtonBuy;
    [SerializeField]
    private Button btnBuy;
    [SerializeField]
    private SkeletonGraphic skeletonGraphicMascot;
    /// <summary>
    /// Animation names picked in the inspector from the mascot's Spine data.
    /// </summary>
    [SpineAnimation]
    public string animFun;
    [SpineAnimation]
    public string animSad;
    [SerializeField]
    private Button btnBack;
    [SerializeField]
    private Transform transfFxHeart;

    private SpecialOffUnlimitController controller;

    /// <summary>
    /// Listeners are added here and never removed, so calling it twice would fire each click twice.
    /// </summary>
    public void InitConstant(SpecialOffUnlimitController controller)
    {
        this.controller = controller;
        btnBuy.onClick.AddListener(OnClickBuyButton);
        btnBack.onClick.AddListener(OnClosePanel);
    }

    /// <summary>
    /// Loops the happy animation on track 0 each time the panel is refreshed.
    /// </summary>
    public void InitState()
    {
        skeletonGraphicMascot.AnimationState.SetAnimation(0, animFun, true);
    }
    /// <summary>
    /// Plays the sad animation once and its sound; the panel itself is not closed here.
    /// </summary>
    private void OnClosePanel()
    {
        skeletonGraphicMascot.AnimationState.SetAnimation(0, animSad, false);
        AudioAssistant.Shot("mascot_sad");
    }

    public void ShowCounter(string timeShow)
    {
        txtTimeRemain.text = timeShow;
    }

    public void SetContentChat(string content)
    {
        txtContentChatBox.text = content;
    }

    public void SetContentBuy(string content)
    {
        txtContentButtonBuy.text = content;
    }

    public void ShowHeartFx()
    {
        DataController.instance.SpawnerHeartFx(transfFxHeart.position);
    }

    public void SetOldPrice(string oldPrice)
    {
        txtOldPrice.text = oldPrice;
    }
    /// <summary>
    /// Both strings are shown exactly as given; the controller does the formatting.
    /// </summary>
    public void SetOfferNewPrice(string newPrice, string percentOff)
    {
        txtPercentSale.text = percentOff;
        txtNewPrice.text = newPrice;
    }
    private void OnClickBuyButton()
    {
        controller.OnClickBuy();
    }
}
