/*
 * One entry in a garage customization tab. InitConstant stores the entry's index and controller
 * and wires the upgrade and choose buttons to virtual handlers, which are empty here and are meant
 * to be overridden. Setters show the icon, the price, the unlocked state and the chosen state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BaseCustomizeTabElement : MonoBehaviour
{
    [SerializeField] private Image imgIcon;
    [SerializeField] private Image imgEquip;
    [SerializeField] private Sprite sprEquip;
    [SerializeField] private Sprite sprEquipped;
    [SerializeField] private Button btnUpgrade;
    [SerializeField] private Button btnChoose;
    [SerializeField] private GameObject objBeChoose;
    [SerializeField] private TextMeshProUGUI txtPrice;
    [SerializeField] private Text txtEquip;

    protected int index;
    protected GarageController controller;

    public void InitConstant(int index, GarageController controller)
    {
        this.index = index;
        this.controller = controller;
        // Each call adds more listeners, so calling InitConstant twice makes one click run a
        // handler twice.
        btnUpgrade.onClick.AddListener(OnClickUpgrade);
        btnChoose.onClick.AddListener(OnClickChoose);
    }

    public void SetIcon(Sprite icon)
    {
        imgIcon.sprite = icon;
        imgIcon.SetNativeSize();
    }

    public void SetPrice(string price)
    {
        txtPrice.text = price;
    }

    /// <summary>
    /// When unlocked, the equip image shows and the upgrade button hides; when locked, the reverse.
    /// </summary>
    public void SetStateUnlocked(bool isUnlocked)
    {
        imgEquip.gameObject.SetActive(isUnlocked);
        btnUpgrade.gameObject.SetActive(!isUnlocked);
    }

    public void SetBeChoose(bool isChoosed)
    {
        objBeChoose.SetActive(isChoosed);
        // The chosen entry shows the equipped sprite with the localized "equipped" label; any
        // other entry shows the equip sprite and label.
        imgEquip.sprite = isChoosed ? sprEquipped : sprEquip;
        txtEquip.text = isChoosed ? Localization.Get(KeyLocalizationConfig.shop_car_btn_equiped.ToString()) : Localization.Get(KeyLocalizationConfig.shop_car_btn_equip.ToString());
    }

    protected virtual void OnClickChoose()
    {

    }

    protected virtual void OnClickUpgrade()
    {

    }
}
