/*
 * A single tab button in the main menu's bottom bar. The TabViewController sets up each button
 * with its index and icon, and clicking it reports that index back to the controller. When the tab
 * is chosen, the button tweens its width to 1.5 times the shared default width and hides its
 * canvas group. When it is unchosen, the button tweens back and shows the canvas group again. A
 * mascot mode swaps the icon for a Spine animation, a localized warning text and a warning
 * background. It also shows a notification badge.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class TabViewButtonElement : MonoBehaviour
{
    public Button btnClicker;
    [SerializeField] Text txtWarning;
    [SerializeField] Image imgIcon;
    [SerializeField] Image imgBG;
    [SerializeField] RectTransform transIcon;

    [SerializeField] Sprite normalBGSprite;
    [SerializeField] Sprite warningBGSprite;

    //Notify
    [SerializeField]
    private RectTransform recTransform;

    [SerializeField] private CanvasGroup canvasGroup,canvasNotify;

    [SerializeField] private Image imgNumberNoti;
    //Notify


    [SerializeField] SkeletonGraphic mascotAnim;

    bool isShowMasCot;

    [SpineAnimation]
    public string appearAnim;

    private bool isInit;

    [SpineAnimation]
    public string idleMainMenu;

    public void InitConstant(int index, Sprite sprIcon, TabViewController controller)
    {
        this.index = index;
        this.tabVewController = controller;
        this.imgIcon.sprite = sprIcon;
        DisableMascot();
        recTransform = GetComponent<RectTransform>();
        btnClicker.onClick.AddListener(OnClickButton);
        // The default width is static and shared by all tabs, so the controller must set it before
        // any button is set up. For example, a default of 100 gives a chosen width of 150.
        recTransform.sizeDelta=new Vector2(defaultWidthValue,recTransform.sizeDelta.y);
        choosedWidthValue = defaultWidthValue * 1.5f;
        isInit = true;
    }

    public void ShowMascot()
    {
        // ShowMascot only acts once until DisableMascot is called. It plays the appear animation
        // once, then queues the idle loop on the same track.
        if (isShowMasCot) return;

        isShowMasCot = true;

        mascotAnim.gameObject.SetActive(true);
        mascotAnim.AnimationState.SetAnimation(0, appearAnim, false);
        mascotAnim.AnimationState.AddAnimation(0, idleMainMenu,true, 0);

        imgIcon.gameObject.SetActive(false);
        txtWarning.gameObject.SetActive(true);

        txtWarning.text = Localization.Get(KeyLocalizationConfig.shop_big_deal.ToString());
        AudioAssistant.Shot("mascot_show");

        imgBG.sprite = warningBGSprite;
    }

    public void DisableMascot()
    {
        isShowMasCot = false;
        mascotAnim.gameObject.SetActive(false);
        imgIcon.gameObject.SetActive(true);
        txtWarning.gameObject.SetActive(false);

        imgBG.sprite = normalBGSprite;
    }

    private TabViewController tabVewController;
    private int index;
    private float choosedWidthValue;

    public void OnChangeNotify(int alphaNumber,Sprite numberValue)
    {
        // The alpha is an int, so in practice the badge is either fully hidden (0) or fully shown
        // (1).
        canvasNotify.alpha = alphaNumber;
        imgNumberNoti.sprite = numberValue;
    }

    public static void SetDefaultWidth(float width)
    {
        defaultWidthValue = width;
    }

    public static float defaultWidthValue = 131;

    private bool isBeChoosed;

    public void InitState()
    {
    }

    public void SetStateNotify(bool isShow)
    {
        canvasNotify.alpha = isShow ? 1 : 0;
    }
    
    private void OnClickButton()
    {
        tabVewController.OnChooseElementFromSelection(index);
    }

    public void OnBeChoose()
    {
        // Choosing a tab hides the mascot. Both handlers return early if the tab is already in the
        // requested state, so the 0.1-second width tween does not restart.
        if (isBeChoosed) return;
        DisableMascot();
        isBeChoosed = true;
        canvasGroup.alpha = 0;
        recTransform.DOSizeDelta(new Vector2(choosedWidthValue, recTransform.sizeDelta.y), 0.1f);
    }

    public void OnBeUnChoose()
    {
        if (!isBeChoosed) return;
        canvasGroup.alpha = 1;
        isBeChoosed = false;
        recTransform.DOSizeDelta(new Vector2(defaultWidthValue, recTransform.sizeDelta.y), 0.1f) ;
    }
}
