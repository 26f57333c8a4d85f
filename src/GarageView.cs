/*
 * Drives the garage screen: it builds one scroll page per car, a row of gun-set elements and five
 * skin slots, and wires buttons, toggles and the page scroller to a GarageController. It then
 * shows whatever state that controller pushes back. InitConstant must run before any other public
 * method, because every Set and Init call indexes into the lists it fills: by car index for cars,
 * and by gun-set or skin index for the elements. InitState redraws the panels for one car, showing
 * either the unlock offer or its upgrade, gun-set and skin rows. ShowTutorial and
 * OnClickUpgradeAtTut form a pair: the first raises the side-gun upgrade button above a tutorial
 * overlay and the second restores it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.UI.Extensions;
using DG.Tweening;

public class GarageView : MonoBehaviour
{
    [SerializeField]
    private Text txtCurrentCar;

    [SerializeField]
    private TextMeshProUGUI txtUnlockPrice;

    [SerializeField]
    private Button btnUnlock;

    [SerializeField]
    private CanvasGroup canvasNotify;
    [SerializeField]
    private Button btnGoPrev;

    [SerializeField]
    private Text txtChatBox;
    [SerializeField]
    private Button btnGoNext;

    /// <summary>
    /// Filled in the Inspector. Position i is cast to UpgradeType in InitState and ShowTutorial, so
    /// the order of the elements must match the enum values.
    /// </summary>
    public List<GarageUpgradeElement> listElement = new List<GarageUpgradeElement>();

    [SerializeField]
    private Transform upgradeParent;

    [SerializeField]
    private GarageCarDemo garageDemo;

    /// <summary>
    /// Holds one demo per car, in the same order as the scroller pages, so a page index is also a
    /// car index here.
    /// </summary>
    List<GarageCarDemo> listGarage = new List<GarageCarDemo>();

    [SerializeField]
    private Toggle tglCustomize;

    [SerializeField]
    private ToggleSwitchImage tglSwitchCustomize;

    [SerializeField]
    private GameObject objPanelCustomize;

    [SerializeField]
    private Toggle tglUpgrade;

    [SerializeField]
    private ToggleSwitchImage tglSwitchUpgrade;

    [SerializeField]
    private GameObject objPanelUpgrade;

    [SerializeField]
    private HorizontalScrollSnap scroller;

    [SerializeField]
    private GameObject lockedPanel;

    [SerializeField]
    private GameObject upgradePanel;
    [SerializeField]
    private GameObject objTutPanel;
    [SerializeField]
    private GameObject objPointFx;
    [SerializeField]
    private CanvasGroup canvasTogglePanel;

    private Canvas canvasTut;
    private GraphicRaycaster raycasterTut;

    private Tween buttonTutTween;
    private Button btnUpgradeSideGun;

    [SerializeField]
    private VerticalLayoutGroup upgradeLayout;

    private GarageController controller;
    [SerializeField]
    private BackObj backObj;

    /// <summary>
    /// Composite format for an upgrade row: {0} is the localized label, {1} the current level and
    /// {2} the maximum level. TextMeshPro tags place the numbers at 40% of the width and tint them
    /// in two colors, so armor at level 2 of 5 reads 2/5 after its label.
    /// </summary>
    private const string stringStatus = "{0}\n<pos=40%><size=130%><#00FAEEFF>{1}<#00FAEEFF></size>/<#FFAA29FF>{2}<#FFAA29FF>";

    [SerializeField]
    private GunSetUpgradeElement gunSetUpgradeElement;

    [SerializeField]
    private Transform transfParentGunSet;

    [SerializeField]
    private SkinChooseElement skinSetUpgradeElement;

    [SerializeField]
    private Transform transfParentSkinSet;

    [SerializeField]
    private ShowGunDemo showGunDemo;

    /// <summary>
    /// Filled by InitConstant; a position in each list matches the gun-set index or the skin slot
    /// number.
    /// </summary>
    List<GunSetUpgradeElement> listGunSetElement = new List<GunSetUpgradeElement>();
    List<SkinChooseElement> listSkinSetElement = new List<SkinChooseElement>();

    /// <summary>
    /// Builds everything once per screen. Upgrade rows get their index, then amountCar demos are
    /// created and added as scroller pages, then amountGunSet gun-set elements take the icon at the
    /// same index in listGunSetSprite, so that list needs at least amountGunSet entries. Listeners
    /// are added here, so a second call would register every handler again.
    /// </summary>
    public void InitConstant(int amountCar, int amountGunSet, GarageController controller, int currentIndex)
    {
        this.controller = controller;
        objTutPanel.SetActive(false);
        for (int i = 0; i < listElement.Count; i++)
        {
            listElement[i].InitConstant(i, controller);
        }

        GarageCarDemo carDemo;
        for (int i = 0; i < amountCar; i++)
        {
            carDemo = Instantiate(garageDemo);
            carDemo.InitConstant(i);
            scroller.AddChild(carDemo.gameObject);
            listGarage.Add(carDemo);
        }

        GunSetUpgradeElement gunSetElement;
        for (int i = 0; i < amountGunSet; i++)
        {
            gunSetElement = Instantiate(gunSetUpgradeElement);
            gunSetElement.InitConstant(i, controller);
            gunSetElement.SetIcon(DataController.instance.dataResource.listGunSetSprite[i]);
            gunSetElement.transform.SetParent(transfParentGunSet, false);
            listGunSetElement.Add(gunSetElement);
        }

        SkinChooseElement skinSetElement;
        // There are always five skin slots; InitState hides the ones a car has no skin price for.
        for (int i = 0; i < 5; i++)
        {
            skinSetElement = Instantiate(skinSetUpgradeElement);
            skinSetElement.InitConstant(i, controller);
            skinSetElement.transform.SetParent(transfParentSkinSet, false);
            listSkinSetElement.Add(skinSetElement);
        }

        scroller.OnSelectionPageChangedEvent.AddListener(OnScrollerChange);
        // Set after the pages are added, so the scroller opens on the controller's current car.
        scroller.StartingScreen = currentIndex;

        btnGoNext.onClick.AddListener(GoNext);
        btnGoPrev.onClick.AddListener(GoPrev);

        btnUnlock.onClick.AddListener(OnClickBuyButton);

        tglCustomize.onValueChanged.AddListener(OnToggleCustomize);
        tglUpgrade.onValueChanged.AddListener(OnToggleUpgrade);

        // Invoked by name after a short delay, so the vertical layout can place the upgrade rows
        // first. Disabling it afterwards leaves those positions as they are.
        Invoke("DisableLayoutGroup", 0.02f);
        showGunDemo.InitConstant(controller);
    }

    public void SetIconGunSet(int index, Sprite icon)
    {
        listGunSetElement[index].SetIcon(icon);
    }

    /// <summary>
    /// Shows the customize panel along with its toggle, and plays the click sound only when the
    /// toggle turns on.
    /// </summary>
    private void OnToggleCustomize(bool isOn)
    {
        tglSwitchCustomize.SetStateToggle(isOn);
        objPanelCustomize.SetActive(isOn);
        if (isOn)
            AudioAssistant.Shot("SoundButton");
    }

    private void OnToggleUpgrade(bool isOn)
    {
        tglSwitchUpgrade.SetStateToggle(isOn);
        objPanelUpgrade.SetActive(isOn);
        if (isOn)
        {
            AudioAssistant.Shot("SoundButton");
        }
    }

    public void SetStateUnlockGunSet(int index, bool isUnlocked)
    {
        listGunSetElement[index].SetStateUnlocked(isUnlocked);
    }

    public void SetPriceGunSet(int index, string price)
    {
        listGunSetElement[index].SetPrice(price);
    }

    private void DisableLayoutGroup()
    {
        upgradeLayout.enabled = false;
    }

    public void SetStateUnlockCar(int index, bool isUnlock)
    {
        listGarage[index].SetStateUnlock(isUnlock);
    }

    public void SetStateGunUnlockedCar(int index, int currentGunSet, IdWeapon idMainGun, IdWeapon idSideGun, int levelSideGun, int amountMainGun, int amountSideGun, ShowAnimGun animType = ShowAnimGun.NONE)
    {
        listGarage[index].SetCurrentGunSet(currentGunSet);
        listGarage[index].InitStateGun(idMainGun, idSideGun, levelSideGun, amountMainGun, amountSideGun, animType);
    }

    public void InitSkin(int index, int currentSkin)
    {
        listGarage[index].InitStateSkin(currentSkin);
    }

    public void InitFirstTimeSkin(int index, int current)
    {
        listGarage[index].InitFirstTimeStateSkin(current);
    }

    /// <summary>
    /// Uses alpha rather than SetActive, so the badge stays in the hierarchy and is only hidden.
    /// </summary>
    public void SetStateNotify(bool isEnoughMoney)
    {
        canvasNotify.alpha = isEnoughMoney ? 1 : 0;
    }

    public void MovePageCarTo(int index)
    {
        scroller.ChangePage(index);
    }

    /// <summary>
    /// Starts the tutorial step on the side-gun upgrade button and blocks the back action until
    /// OnClickUpgradeAtTut runs.
    /// </summary>
    public void ShowTutorial()
    {
        objTutPanel.SetActive(true);
        backObj.allowBack = false;
        btnUpgradeSideGun = listElement[(int)UpgradeType.SIDE_GUN].btnUpgrade;
        btnUpgradeSideGun.onClick.AddListener(OnClickUpgradeAtTut);
        // GraphicRaycaster requires a Canvas, so adding it makes sure one exists for the next line
        // to fetch. The raycaster lets that nested canvas receive clicks.
        raycasterTut = btnUpgradeSideGun.gameObject.AddComponent<GraphicRaycaster>();
        canvasTut = btnUpgradeSideGun.GetComponent<Canvas>();

        // A sorting override with order 5 on the UI layer draws the button above the tutorial
        // panel, so it stays visible and clickable.
        canvasTut.overrideSorting = true;
        canvasTut.sortingLayerName = "UI";
        canvasTut.sortingOrder = 5;

        objPointFx.SetActive(true);
        objPointFx.transform.position = btnUpgradeSideGun.transform.position;

        // Pulses between normal size and 1.2 times every 0.25 seconds with no end. The handle is
        // kept so the loop can be killed later.
        buttonTutTween = btnUpgradeSideGun.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.25f).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Runs on the first click of the highlighted button during the tutorial and undoes everything
    /// ShowTutorial set up.
    /// </summary>
    private void OnClickUpgradeAtTut()
    {
        // Removed first so this tutorial handler fires only once.
        btnUpgradeSideGun.onClick.RemoveListener(OnClickUpgradeAtTut);
        Destroy(raycasterTut);
        Destroy(canvasTut);
        // Advances the shared tutorial counters before asking the tutorial manager to show the
        // next step.
        MainMenuTutorialManager.TutorialProcess += 1;
        MainMenuTutorialManager.TutProcess = TUTORIAL_PROCESS.TUT_2_1;
        FindObjectOfType<MainMenuTutorialManager>().ShowTuts();
        // Killing the tween leaves the button at whatever scale it had reached, so the scale is
        // reset to 1 explicitly.
        buttonTutTween.Kill();
        btnUpgradeSideGun.transform.localScale = Vector3.one;
        objTutPanel.SetActive(false);
        objPointFx.SetActive(false);
        backObj.allowBack = true;
    }

    /// <summary>
    /// Forwards the snapped page index, which equals the car index, to the controller.
    /// </summary>
    private void OnScrollerChange(int index)
    {
        controller.ChangeCurrentIndex(index);
    }

    /// <summary>
    /// Redraws the panels for one car. A locked car shows its description and unlock price, and the
    /// unlock button is usable only when the player's level is high enough. An unlocked car fills
    /// every upgrade row, the chat text, the gun-set choice and the skin slots from shop and
    /// inventory data.
    /// </summary>
    public void InitState(bool isUnlocked, bool isEnoughLevel, ShopDataVehicle shopDataVehicle, VehicleInventory inventoryData)
    {
        txtCurrentCar.text = shopDataVehicle.nameItem;
        lockedPanel.SetActive(!isUnlocked);
        upgradePanel.SetActive(isUnlocked);
        canvasTogglePanel.interactable = isUnlocked;
        canvasTogglePanel.alpha = isUnlocked ? 1 : 0;
        bool isAllUpgraded = true;

        bool isEnoughToUpgrade = true;
        bool canAfford = false;

        int quantity = 0;
        long playerMoney = DataController.instance.UserProfile.dataPlayer.coin;

        // These locals carry over between loop iterations. On a maxed row canAfford keeps its
        // earlier value, but it is only read together with isEnoughToUpgrade, which is false
        // there.
        string price = "Price";
        string status = "Status";
        int levelItem = 0;
        btnUnlock.interactable = isEnoughLevel;
        if (!isUnlocked)
        {
            txtChatBox.text = shopDataVehicle.description;
            // Forces the upgrade tab on while the car is locked.
            tglUpgrade.isOn = true;
            if (isEnoughLevel)
            {
                // Unlock types other than DIAMOND and IN_APP leave the price text and the badge
                // unchanged.
                switch (shopDataVehicle.typeUnlock)
                {
                    case TypeUnlockVehicle.DIAMOND:
                        txtUnlockPrice.text = string.Format("{0} <sprite=\"diamond\" index=0>", shopDataVehicle.PriceCarGem);
                        bool isEnoughMoney = DataController.instance.UserProfile.dataPlayer.diamond >= shopDataVehicle.PriceCarGem;
                        SetStateNotify(isEnoughMoney);
                        break;
                    case TypeUnlockVehicle.IN_APP:
                        txtUnlockPrice.text = controller.GetPriceInApp(shopDataVehicle.indexStringPackageNonConsume);
                        // No balance is checked for an in-app unlock, so the badge is always
                        // shown.
                        SetStateNotify(true);
                        break;
                }
            }
            else
            {
                // The localized text receives levelUnlock as its argument, and the badge is
                // hidden.
                txtUnlockPrice.text = string.Format(Localization.Get(KeyLocalizationConfig.shop_car_lb_not_available.ToString()), shopDataVehicle.levelUnlock);
                SetStateNotify(false);
            }
        }
        else
        {
            // Each cost array holds one price per level, so its length is the maximum level and
            // the next price sits at index level. With armor costs of 100, 250 and 600 at level 1,
            // the row shows 250 and 1/3; at level 3 the row is maxed.
            for (int i = 0; i < listElement.Count; i++)
            {
                switch ((UpgradeType)i)
                {
                    case UpgradeType.ARMOR:
                        levelItem = inventoryData.levelAmor;
                        isEnoughToUpgrade = levelItem < shopDataVehicle.quantityCoinUpgradeArmor.Length;
                        if (isEnoughToUpgrade)
                        {
                            quantity = shopDataVehicle.quantityCoinUpgradeArmor[levelItem];
                            price = string.Format("{0} <sprite=\"money\" index=0>", Utils.RoundBigNumber(quantity));
                            canAfford = quantity <= playerMoney;
                        }
                        status = string.Format(stringStatus, Localization.Get(KeyLocalizationConfig.shop_car_lb_armor.ToString()), levelItem, shopDataVehicle.quantityCoinUpgradeArmor.Length);
                        break;
                    case UpgradeType.MAIN_GUN:
                        levelItem = inventoryData.levelMachineGun;
                        isEnoughToUpgrade = levelItem < shopDataVehicle.quantityCoinUpgradeMachineGun.Length;
                        if (isEnoughToUpgrade)
                        {
                            quantity = shopDataVehicle.quantityCoinUpgradeMachineGun[levelItem];
                            price = string.Format("{0} <sprite=\"money\" index=0>", Utils.RoundBigNumber(quantity));
                            canAfford = quantity <= playerMoney;
                        }
                        status = string.Format(stringStatus, Localization.Get(KeyLocalizationConfig.shop_car_lb_mahine_gun.ToString()), levelItem, shopDataVehicle.quantityCoinUpgradeMachineGun.Length);
                        break;
                    case UpgradeType.SIDE_GUN:
                        levelItem = inventoryData.levelExtraGun;
                        isEnoughToUpgrade = levelItem < shopDataVehicle.quantityCoinUpgradeExtraGun.Length;
                        if (isEnoughToUpgrade)
                        {
                            // At level 0 the price is sideGunUnlockCostGem in diamonds, checked
                            // against the diamond balance rather than coins.
                            if (levelItem == 0)
                            {
                                quantity = shopDataVehicle.sideGunUnlockCostGem;
                                int diamond = DataController.instance.UserProfile.dataPlayer.diamond;
                                canAfford = quantity <= diamond;
                                price = string.Format("{0} <sprite=\"diamond\" index=0>", shopDataVehicle.sideGunUnlockCostGem);
                            }
                            else
                            {
                                quantity = shopDataVehicle.quantityCoinUpgradeExtraGun[levelItem];
                                price = string.Format("{0} <sprite=\"money\" index=0>", Utils.RoundBigNumber(quantity));
                                canAfford = quantity <= playerMoney;
                            }
                        }
                        status = string.Format(stringStatus, Localization.Get(KeyLocalizationConfig.shop_car_lb_extra_gun.ToString()), levelItem, shopDataVehicle.quantityCoinUpgradeExtraGun.Length);
                        break;
                    case UpgradeType.ADVANCE_GUN:
                        levelItem = inventoryData.levelAdvanceGun;
                        isEnoughToUpgrade = levelItem < shopDataVehicle.quantityCoinUpgradeAdvanceGun.Length;
                        if (isEnoughToUpgrade)
                        {
                            // The same diamond rule applies to the advance gun at level 0.
                            if (levelItem == 0)
                            {
                                quantity = shopDataVehicle.AdvanceGunUnlockCostGem;
                                int diamond = DataController.instance.UserProfile.dataPlayer.diamond;
                                canAfford = quantity <= diamond;
                                price = string.Format("{0} <sprite=\"diamond\" index=0>", shopDataVehicle.AdvanceGunUnlockCostGem);
                            }
                            else
                            {
                                quantity = shopDataVehicle.quantityCoinUpgradeAdvanceGun[levelItem];
                                price = string.Format("{0} <sprite=\"money\" index=0>", Utils.RoundBigNumber(quantity));
                                canAfford = quantity <= playerMoney;
                            }
                        }
                        status = string.Format(stringStatus, Localization.Get(KeyLocalizationConfig.shop_car_lb_advance_gun.ToString()), levelItem, shopDataVehicle.quantityCoinUpgradeAdvanceGun.Length);
                        break;
                }
                // A row's buy state needs both a level left to buy and enough of the matching
                // currency.
                listElement[i].InitState(isEnoughToUpgrade, price, status);
                listElement[i].InitStateEnough(isEnoughToUpgrade && canAfford);
            }

            // Only the armor, side gun and main gun levels decide whether the car counts as fully
            // upgraded for the chat text.
            if (inventoryData.levelAmor < shopDataVehicle.quantityCoinUpgradeArmor.Length)
            {
                isAllUpgraded = false;
            }

            if (inventoryData.levelExtraGun < shopDataVehicle.quantityCoinUpgradeExtraGun.Length)
            {
                isAllUpgraded = false;
            }

            if (inventoryData.levelMachineGun < shopDataVehicle.quantityCoinUpgradeMachineGun.Length)
            {
                isAllUpgraded = false;
            }

            txtChatBox.text = isAllUpgraded ? shopDataVehicle.description : Localization.Get(KeyLocalizationConfig.shop_car_lb_need_update.ToString());

            // Marks only the gun set whose index equals the car's indexGunAdvance.
            for (int i = 0; i < listGunSetElement.Count; i++)
            {
                listGunSetElement[i].SetBeChoose(i == (int)inventoryData.indexGunAdvance);
            }
            // init skin
            bool stateUnlock = false;
            // Slots past the end of the car's skin price list are hidden. The rest show the sprite
            // for that car, looked up through HASH_ID_VEHICLE by id, and then either the selection
            // mark for the current unlocked skin or a diamond price.
            for (int i = 0; i < 5; i++)
            {
                if (i >= shopDataVehicle.listQuantityGemUnlockSkin.Length)
                {
                    listSkinSetElement[i].SetActive(false);
                }
                else
                {
                    int index = DataConfig.HASH_ID_VEHICLE[shopDataVehicle.id];
                    listSkinSetElement[i].SetIcon(DataController.instance.dataResource.listCarIndexSprite[index].listSprite[i]);
                    stateUnlock = inventoryData.listStateUnlockSkin[i];
                    listSkinSetElement[i].SetStateUnlocked(stateUnlock);
                    if (stateUnlock)
                    {
                        listSkinSetElement[i].SetBeChoose(i == inventoryData.currentSkin);
                    }
                    else
                    {
                        listSkinSetElement[i].SetBeChoose(false);
                        listSkinSetElement[i].SetPrice(string.Format("{0} <sprite=\"diamond\" index=0>", shopDataVehicle.listQuantityGemUnlockSkin[i]));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Hides the button entirely rather than disabling it.
    /// </summary>
    public void SetStateNextButton(bool isInterac)
    {
        btnGoNext.gameObject.SetActive(isInterac);
    }

    public void SetStatePrevButton(bool isInterac)
    {
        btnGoPrev.gameObject.SetActive(isInterac);
    }

    /// <summary>
    /// The three button handlers only forward to the controller, which does the actual work.
    /// </summary>
    private void OnClickBuyButton()
    {
        controller.OnClickBuyButton();
    }
    private void GoNext()
    {
        controller.GoNext();
    }
    private void GoPrev()
    {
        controller.GoPrev();
    }

    public void ShowDemoGun(int idVehicle, int indexGun)
    {
        showGunDemo.gameObject.SetActive(true);
        showGunDemo.Init(idVehicle, indexGun);
    }

    /// <summary>
    /// Closes through the demo's own exit handler rather than deactivating it directly.
    /// </summary>
    public void TurnOffShowDemoGun()
    {
        showGunDemo.OnClickExit();
    }
}
