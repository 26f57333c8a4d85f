/*
 * One upgrade row of the garage. InitConstant ties it to a GarageController and an upgrade index,
 * and after that each button click calls UpgradeElement with that index. InitState and
 * InitStateEnough redraw the button, the labels and the notify canvas group.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GarageUpgradeElement : MonoBehaviour
{
    public Button btnUpgrade;

    [SerializeField] private TextMeshProUGUI txtStatus;
    [SerializeField] private TextMeshProUGUI txtPrice;
    [SerializeField] private CanvasGroup canvasNotify;

    private int index;
    private GarageController controller;

    /// <summary>
    /// Meant to run once. Each call adds another listener, so two calls would make one click
    /// upgrade twice.
    /// </summary>
    public void InitConstant(int index, GarageController controller)
    {
        this.controller = controller;
        this.index = index;
        btnUpgrade.onClick.AddListener(OnClickUpgradeButton);
    }

    public void InitState(bool isAvailable, string price, string status)
    {
        btnUpgrade.interactable = isAvailable;
        txtStatus.text = status;
        txtPrice.text = isAvailable ? price :
            Localization.Get(KeyLocalizationConfig.shop_car_lb_max.ToString());
    }

    public void InitStateEnough(bool isAllowNotify)
    {
        canvasNotify.alpha = isAllowNotify ? 1 : 0;
    }

    void OnClickUpgradeButton()
    {
        controller.UpgradeElement(index);
    }
}
