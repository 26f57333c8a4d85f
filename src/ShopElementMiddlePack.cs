/*
 * A middle gem-pack card. InitConstant sets the avatar and a loading price and wires the buy
 * button to report this card's index through OnClickBuyMiddle. Later calls set the amount, the
 * real price and visibility.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopElementMiddlePack : MonoBehaviour
{
    [SerializeField] private Image imgAvatar;
    [SerializeField] private Text txtAmount;
    [SerializeField] private TextMeshProUGUI txtPriceTMP;
    [SerializeField] private Button btnBuy;

    private GemShopController controller;
    private int index;

    public void InitConstant(int index,
                                GemShopController controller,
                                Sprite avatar)
    {
        this.index = index; 
        imgAvatar.sprite = avatar;
        this.controller = controller;
        // Each call adds one more listener, so the button fires once for every InitConstant call.
        btnBuy.onClick.AddListener(OnClickBuy);
        // Placeholder until GemShopView passes the real price through InitPrice.
        txtPriceTMP.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
    }
    public void SetAmountReceive(string amount)
    {
        txtAmount.text = amount;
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
        controller.OnClickBuyMiddle(index);
    }
}
