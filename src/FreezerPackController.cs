/*
 * Drives one shop pack card. InitConstant links the card to the GemShopController, routes the buy
 * button to that controller, and shows a localized loading text as the price until InitPrice
 * replaces it. InitState hides the card once the player owns the time voyager pack.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FreezerPackController : MonoBehaviour {
    [SerializeField]
    private Image imgAvatar;
    [SerializeField]
    private TextMeshProUGUI txtPriceTMP;
    [SerializeField]
    private Button btnBuy;
    [SerializeField]
    private Text txtTittlePack;
    [SerializeField]
    private Text txtAmount;
    [SerializeField]
    private Text txtDescription;
    [SerializeField]
    private GameObject objTimeCount;
    [SerializeField]
    private Text txtCoolDown;
    [SerializeField]
    private Image imgReward;
    [SerializeField]
    private GameObject objOneTimeOffer;
    [SerializeField]
    private GameObject objCoinReward;
    [SerializeField]
    private Text txtAmountCoinReward;

    private GemShopController controller;

    public void InitConstant(GemShopController controller) {
        this.controller = controller;
        btnBuy.onClick.AddListener(OnClickBuy);
        txtPriceTMP.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
    }

    private void SetCountDown(System.TimeSpan timeSpan) {
        string strTime = string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
        txtCoolDown.text = strTime;
    }
    
    public void InitState() {
        // This only hides the card: nothing here turns it back on when the pack is not owned.
        if (DataController.instance.UserProfile.dataPlayer.isBoughtTimeVoyagerPack) {
            if (gameObject.activeSelf) {//is showing
                gameObject.SetActive(false);
            }
            return;
        }
    }
    
    public void InitPrice(string Price) {
        txtPriceTMP.text = Price;
    }
    
    private void OnClickBuy() {
        // The buy flow itself lives in the shop controller; the card only forwards the click.
        controller.OnClickBuyFreezePack();
    }
}
