/*
 * One large gem-shop pack card. InitConstant sets the background, title, description and their
 * localization keys, shows a loading label as the price, and makes the buy button report the
 * card's index to the controller. Later calls set the price, the purchase-limit badge and the
 * card's visibility.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;



public class ShopElementBigPack : MonoBehaviour
{

    [SerializeField] private Image imgBackgound;
    [SerializeField] private TextMeshProUGUI txtPriceTMP;
    [SerializeField] private Button btnBuy;
    [SerializeField] private Text txtTittlePack;
    [SerializeField] private Text txtDescription;
    [SerializeField] Text txtLimitAmount;
    [SerializeField] GameObject objLimitAmount;

    private GemShopController controller;
    /// <summary>
    /// This card's slot in GemShopView's big-pack list; it is sent back to the controller on click.
    /// </summary>
    private int index;

    public void InitConstant(int index,
                                GemShopController controller,
                                Sprite sprBG,
                                string tittleName,
                                string des,
                                KeyLocalizationConfig keyTitleName,
                                KeyLocalizationConfig keyDes)
    {
        this.index = index;
        imgBackgound.sprite = sprBG;
        txtTittlePack.text = tittleName;
        txtDescription.text = des;
        // Placeholder text shown until InitPrice writes the real price.
        txtPriceTMP.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
        // Needs a UILocalize component on both text objects; without one, GetComponent returns
        // null and this line throws.
        txtTittlePack.GetComponent<UILocalize>().key = keyTitleName.ToString();
        txtDescription.GetComponent<UILocalize>().key = keyDes.ToString();
        this.controller = controller;
        // AddListener does not replace listeners, so each InitConstant call adds another, and one
        // click then calls OnClickBuy once per call.
        btnBuy.onClick.AddListener(OnClickBuy);
    }

    public void SetLimitAmount(bool isHaveLimit, string value)
    {
        // The value text is written even when the badge is hidden.
        objLimitAmount.SetActive(isHaveLimit);
        txtLimitAmount.text = value;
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
        controller.OnClickBuyBigPack(index);
    }
}
