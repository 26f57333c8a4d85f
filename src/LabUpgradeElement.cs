/*
 * One lab item tile: it stores its list index and controller, and shows the level label, fill bar,
 * price and affordability badge it is given. Choose and upgrade clicks are forwarded to
 * LabController with that index.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LabUpgradeElement : MonoBehaviour
{
    [SerializeField]
    private Text txtLevel;

    [SerializeField]
    private TextMeshProUGUI txtPrice;

    [SerializeField]
    private Image imgIconChest;

    [SerializeField]
    private Image imgBackground;

    [SerializeField]
    private Image imgFiller;

    [SerializeField]
    private Button btnChoose;

    [SerializeField]
    private Button btnUpgrade;

    private int index;
    private LabController controller;
    [SerializeField]
    private GameObject unlockedPanel;

    [SerializeField]
    private CanvasGroup canvasNotify;

    [SerializeField]
    private ParticleSystem fxUpgarde;

    public void InitConstant(int index, Sprite sprIcon, LabController controller)
    {
        this.index = index;
        this.controller = controller;
        imgIconChest.sprite = sprIcon;
        imgIconChest.SetNativeSize();
        btnChoose.onClick.AddListener(OnClickChoose);
        btnUpgrade.onClick.AddListener(OnClickUpgrade);
    }

    /// <summary>
    /// Locked tiles replace the price with the localized lock text and disable upgrading; unlocked
    /// tiles get their price from a later InitPrice call.
    /// </summary>
    public void SetLockState(bool isUnlocked)
    {
        unlockedPanel.SetActive(isUnlocked);
        if (!isUnlocked)
        {
            txtPrice.text = Localization.Get(KeyLocalizationConfig.commond_lock.ToString());
        }
        btnUpgrade.interactable = isUnlocked;
    }

    public void InitState(int levelReached)
    {
    }

    public void InitState(float percentLvl, string lvlShow)
    {
        txtLevel.text = lvlShow;
        imgFiller.fillAmount = percentLvl;
    }

    public void InitPrice(bool isMax, string price)
    {
        btnUpgrade.interactable = !isMax;
        txtPrice.text = price;
    }

    public void SetStateNotify(bool isEnoughToUpgrade)
    {
        canvasNotify.alpha = isEnoughToUpgrade ? 1 : 0;
    }

    private void OnClickChoose()
    {
        controller.OnChoose(index);
    }

    /// <summary>
    /// Stop before Play restarts the effect on quick repeated clicks. The effect plays before the
    /// controller decides whether the purchase goes through.
    /// </summary>
    private void OnClickUpgrade()
    {
        fxUpgarde.Stop();
        fxUpgarde.Play();

        controller.UpgradeItem(index);
    }
}
