/*
 * Shows the car price and forwards buy clicks to the controller passed to InitConstant, which must
 * run before the button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpBuyCarView : MonoBehaviour
{
	[SerializeField] Text txtPrice = null;
    [SerializeField] Button btnBuy = null;

    PopUpBuyCarController controller;

    public void InitConstant(PopUpBuyCarController controller)
    {
        this.controller = controller;
        btnBuy.onClick.AddListener(OnClickBuy);
    }

    private void OnClickBuy()
    {
        controller.OnClickBuyPack();
    }

    public void SetPrice(string price) {
        txtPrice.text = price;
    }
}
