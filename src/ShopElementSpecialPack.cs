/*
 * A special-offer card. InitConstant sets the background, reward sprite, one-time-offer badge,
 * optional title and description, and a loading price, and wires the buy button to
 * OnClickBuySpecial with this card's index. Sale mode shows the discount and subscribes
 * SetCountDown to the special-offer timer event; leaving sale mode hides both parts and
 * unsubscribes. SetAmountReceive fills the gem amount and shows the coin bonus only when one
 * applies.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;



public class ShopElementSpecialPack : MonoBehaviour
{
    [SerializeField] private Image imgAvatar;
    [SerializeField] private TextMeshProUGUI txtPriceTMP;
    [SerializeField] private Button btnBuy;
    [SerializeField] private Text txtTittlePack;
    [SerializeField] private Text txtAmount;
    [SerializeField] private Text txtDescription;

    [SerializeField] private GameObject objTimeCount;
    [SerializeField] private Text txtCoolDown;
    [SerializeField] private GameObject objSale;
    [SerializeField] private Text txtSale;

    [SerializeField] private Image imgReward;

    [SerializeField] private GameObject objOneTimeOffer;

    [SerializeField] private GameObject objCoinReward;
    [SerializeField] private Text txtAmountCoinReward;

    private GemShopController controller;
    private int index;

    public void InitConstant(int index,
                                GemShopController controller,
                                Sprite BG,
                                Sprite sprReward,
                                string tittleName,
                                string des,
                                KeyLocalizationConfig keyTitleName,
                                KeyLocalizationConfig keyDes, 
                                bool isOneTimeOffer)
    {
        this.index = index;
        imgAvatar.sprite = BG;
        imgReward.sprite = sprReward;
        objOneTimeOffer.SetActive(isOneTimeOffer);
        txtPriceTMP.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
        // Title and description may be left unassigned on some card layouts, so each is filled
        // only when present.
        if (txtTittlePack != null)
        {
            txtTittlePack.text = tittleName;
            txtTittlePack.GetComponent<UILocalize>().key = keyTitleName.ToString();
        }
        if (txtDescription != null)
        {
            txtDescription.text = des;
            txtDescription.GetComponent<UILocalize>().key = keyDes.ToString();
        }
        this.controller = controller;
        btnBuy.onClick.AddListener(OnClickBuy);
    }

    public void SetActiveStateSale(string percentSale)
    {
        objTimeCount.SetActive(true);
        objSale.SetActive(true);
        txtSale.text = percentSale;

        // Each call adds another subscription, while SetDeactiveStateSale removes one per call.
        // Two activations without a deactivation leave one handler attached after a single
        // deactivation.
        EventMainMenuManager.instance.delegateOnSpecialTimeChange += SetCountDown;
    }

    void SetCountDown(TimeSpan timeSpan)
    {
        // TotalHours is truncated to an int so the hours keep counting past a day. For example, 1
        // day 2 h 5 min 9 s shows "26:05:09". Minutes and seconds are the 0 to 59 components.
        string timeStr = String.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
        txtCoolDown.text = timeStr;
    }

    public void SetDeactiveStateSale()
    {
        objTimeCount.SetActive(false);
        objSale.SetActive(false);
        EventMainMenuManager.instance.delegateOnSpecialTimeChange -= SetCountDown;
    }

    public void SetAmountReceive(string amount, bool isHaveBonus, string amountBonus)
    {
        txtAmount.text = amount;
        // The bonus row is shown or hidden every time, but its text changes only when a bonus
        // exists.
        objCoinReward.SetActive(isHaveBonus);
        if (isHaveBonus)
        {
            txtAmountCoinReward.text = amountBonus;
        }
    }

    public void SetStateActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    public void InitPrice(string Price)
    {
        txtPriceTMP.text = Price;
    }

    private void OnClickBuy()
    {
        controller.OnClickBuySpecial(index);
    }

}
