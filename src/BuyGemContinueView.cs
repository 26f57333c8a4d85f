/*
 * Shows the chosen pack's gem amount and price as text and forwards the buy button click to the
 * controller. The controller must be passed in through InitConstant before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyGemContinueView : MonoBehaviour
{

    [SerializeField] Text txtGemReceived = null, txtPrice = null;
    [SerializeField] Button btnClickBuy = null;

    BuyGemContinueController controller;

    public void InitConstant(BuyGemContinueController controller)
    {
        btnClickBuy.onClick.AddListener(OnClickBuy);
        this.controller = controller;
    }

    public void SetGemReceived(string gemReceived)
    {
        txtGemReceived.text = gemReceived;
    }

    public void SetPrice(string price)
    {
        txtPrice.text = price;
    }

    private void OnClickBuy() {
        controller.OnBuyPack();
    }
}
