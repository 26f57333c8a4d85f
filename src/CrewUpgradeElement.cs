/*
 * One row of the crew list: the upgrade and select buttons, rank pips, price text, gray-scale
 * images and an affordability badge. InitConstant stores the row index and controller, and the
 * button clicks forward that index to CrewController.UpgradeItem or SelectDrone. The other public
 * methods are setters that CrewView relays from the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class CrewUpgradeElement : MonoBehaviour
{
    [SerializeField] private Button btnUpgrade;
    [SerializeField] private Button btnSelection;
    [SerializeField] private Image[] listImageLevels;
    [SerializeField] private ParticleSystem fxUpgradeDrone;
    [SerializeField] private Image imgIconChest;
    [SerializeField] private Image imgLevelRank;
    [SerializeField] private TextMeshProUGUI txtPriceAndContent;

    private int index;
    [SerializeField] private Image[] listImageGrayScale;
    [SerializeField] private GameObject objectInfomation;
    private bool isUnlocked = false;
    [SerializeField] private CanvasGroup canvasNotify;
    private CrewController controller;
    /// <summary>
    /// Set value to the neccessary field to use
    /// </summary>
    public void InitConstant(int index, Sprite sprIcon, CrewController controller)
    {
        this.index = index;
        this.controller = controller;
        imgIconChest.sprite = sprIcon;
        // Listeners are added on each call, so InitConstant must run once per element or every
        // click would fire twice.
        btnUpgrade.onClick.AddListener(OnClickBuy);
        btnSelection.onClick.AddListener(SetSelection);
    }

    /// <summary>
    /// Pips below currentRank get the last level sprite. Pips at or beyond maxRank get the locker
    /// sprite. The pip at currentRank, when below the cap, shows the levelAtCurrentRank sprite, and
    /// the rest get sprite 0. Example with 5 pips, currentRank 1, maxRank 3 and level 2: full,
    /// sprite 2, sprite 0, locker, locker.
    /// </summary>
    public void InitProcess(int currentRank,int maxRank, int levelAtCurrentRank)
    {
        for (int i = 0; i < listImageLevels.Length; i++)
        {
            if (i < currentRank) listImageLevels[i].sprite = DataController.instance.dataResource.listImageLevelDrone[DataController.instance.dataResource.listImageLevelDrone.Length -1];
            else if (i >= maxRank)
            {
                listImageLevels[i].sprite = DataController.instance.dataResource.imageDroneLocker;
            }
            else if (i == currentRank && currentRank != maxRank)
                listImageLevels[i].sprite = DataController.instance.dataResource.listImageLevelDrone[levelAtCurrentRank];
            else listImageLevels[i].sprite = DataController.instance.dataResource.listImageLevelDrone[0];
        }
    }
    public void ShowFxUpgrade(int currentRank)
    {
        // currentRank must be below the pip count. Stopping before Play restarts the effect even
        // while it is still running.
        fxUpgradeDrone.transform.position = listImageLevels[currentRank].transform.position;
        fxUpgradeDrone.Stop();
        fxUpgradeDrone.Play();
    }
    public void InitPrice(bool isMax, string price)
    {
        // The controller passes its isReadyToOpen flag as isMax.
        btnUpgrade.interactable = !isMax;//Disable upgrade button if it is max
        txtPriceAndContent.text = price;
    }

    public void SetStateNotify(bool isEnoughMoney)
    {
        // Only the alpha changes, so the hidden badge stays active in the hierarchy.
        canvasNotify.alpha = isEnoughMoney ? 1 : 0;
    }

    public void SetUnlockedState(bool isUnlock)
    {
        isUnlocked = isUnlock;
        objectInfomation.SetActive(isUnlock);
        // The locked text is set in both states. For unlocked drones the controller's later
        // InitPrice call replaces it.
        txtPriceAndContent.text = Localization.Get(KeyLocalizationConfig.crew_locked.ToString());
        if (isUnlock)
        {
            for (int i = 0; i < listImageGrayScale.Length; i++)
            {
                // A null material sends the image back to the default UI material, which removes
                // the gray-scale look.
                listImageGrayScale[i].material = null;
            }
        }
        else
        {
            Material matGrayScale = DataController.instance.dataResource.matGrayScale;
            for (int i = 0; i < listImageGrayScale.Length; i++)
            {
                listImageGrayScale[i].material = matGrayScale;
            }
        }
        btnUpgrade.interactable = isUnlock;
    }
    public void OnStateSelected(bool isSelectThis)
    {
        if(isSelectThis)
        {
            // The sound plays only for the selected row, and only when that drone is unlocked.
            if (isUnlocked) AudioAssistant.Shot(AUDIO_IN_GAME.UI_Select_crew);
        }
    }
    public void SetRank(Sprite rank)
    {
        imgLevelRank.sprite = rank;
    }
    private void SetSelection() => controller.SelectDrone(index);
    private void OnClickBuy() => controller.UpgradeItem(index);
}
