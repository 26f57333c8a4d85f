/*
 * Displays the lobby and holds its serialized buttons, images and animations, showing only what
 * LobbyScreenUIController tells it. InitConstant stores the controller and routes each button to a
 * private forwarder that calls the matching controller method. It also hooks the garage and
 * mission notification counters, plays the gate animation and starts the slider. The car is a
 * Spine SkeletonGraphic whose data asset and skin come from DataController's resources, with a
 * coroutine layering random one-shot idles over a looping base.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class LobbyScreenView : MonoBehaviour {
    private LobbyScreenUIController controller;
    [SerializeField]
    private Button btnPlay;
    [SerializeField]
    private Button btnGoToUpgrade;
    [SerializeField]
    private Button btnOpenPopUpNewCar;
    [SerializeField]
    private UILobbyElement elementPopUpNewCar;
    [SerializeField]
    private Button btnGoToMission;
    [SerializeField]
    private Button btnGoToMap;
    [SerializeField]
    private Button btnSetting;
    [SerializeField]
    private Button btnAvatar;
    [SerializeField]
    private Image imgAvatar;
    [SerializeField]
    private Image imgFillLevelProgress;
    [SerializeField]
    private Text txtInforUser;
    [SerializeField]
    private Text txtUserLevel;
    [SerializeField]
    private SkeletonGraphic skeletonCarUI;
    [SerializeField]
    private Animation aimStart;
    [SerializeField]
    private GarageNotify garageNotify;
    [SerializeField]
    private JobNotify missionNotify;
    [SerializeField]
    private CanvasGroup canvasNotify;
    [SerializeField]
    private Image imgNumberNotify;
    [SerializeField]
    private CanvasGroup canvasMissionNotify;
    [SerializeField]
    private Image imgNumberMissionNotify;
    [SerializeField]
    private GameObject effectChestReward;
    [SerializeField]
    private Button btnDailyReward;
    [SerializeField]
    private Text txtSpecialCountDown;
    [SerializeField]
    private Button btnOpenSpecialOffer;
    [SerializeField]
    private UILobbyElement elementPopUpSpecialEnergy;
    [SerializeField]
    private Button btnNewDrone;
    [SerializeField]
    private UILobbyElement elementPopUpNewDrone;
    [SerializeField]
    private Button btn3Drone;
    [SerializeField]
    private UILobbyElement elementPopUpNew3Drone;
    [SerializeField]
    private DOTweenAnimation tweenDailyReward;
    [SerializeField]
    private UILobbySlider sliderUI;
    [SerializeField]
    private Button btnPiggy;

    public void InitConstant(LobbyScreenUIController controller) {
        this.controller = controller;
        // AddListener keeps earlier handlers, so a second call to InitConstant would make each
        // click fire twice.
        btnPlay.onClick.AddListener(OnClickButtonPlay);
        btnGoToUpgrade.onClick.AddListener(GoToUpgrade);
        btnGoToMission.onClick.AddListener(GoToMission);
        btnGoToMap.onClick.AddListener(OnClickGoToMap);
        btnOpenPopUpNewCar.onClick.AddListener(OnClickButtonPopUpNewCar);
        btn3Drone.onClick.AddListener(OnclickButtonPopUp3Drone);
        btnSetting.onClick.AddListener(GoToSetting);
        btnOpenSpecialOffer.onClick.AddListener(OnClickOpenSpecialObject);
        btnAvatar.onClick.AddListener(GoToAvatarChooser);
        btnPiggy.onClick.AddListener(OnClickPiggyBank);
        btnNewDrone.onClick.AddListener(GoToShop);
        btnDailyReward.onClick.AddListener(ShowDailyRewardVideo);
        // Handlers are attached before Init, so any count reported during Init already updates the
        // badges.
        garageNotify.OnChangeStateNotify += OnChangeNotifyGarage;
        garageNotify.Init(DataController.instance);
        missionNotify.OnChangeStateNotify += OnChangeNotifyMission;
        missionNotify.Init(DataController.instance);
        PlayAnimGateOpen();
        sliderUI.InitConstant();
    }

    public void InitSkinFirstTime(int index, int currentSkin) {
        skeletonCarUI.skeletonDataAsset = DataController.instance.dataResource.listCarUIAnim[index];
        // The skin name is set before Initialize(true) so that the rebuilt skeleton starts in it;
        // currentSkin must be a valid index into CAR_SKIN_NAME.
        skeletonCarUI.initialSkinName = StringHelper.CAR_SKIN_NAME[currentSkin];
        skeletonCarUI.Initialize(true);
        // Track 0 loops idle_show, and I_changeAnim plays short extras on track 1 over it.
        skeletonCarUI.AnimationState.SetAnimation(0, "idle_show", true);
        // Each call starts one more coroutine, and none is stopped here.
        StartCoroutine(I_changeAnim());
    }

    private void OnClickOpenSpecialObject() {
        EventMainMenuManager.instance.OnClickSpecialButton();
    }

    public void SetStateSpecialObject(bool isActive) {
        // Hiding also moves the slider past its current slide; showing leaves the slider alone.
        elementPopUpSpecialEnergy.SetActive(isActive);
        if (!isActive) {
            sliderUI.SkipCurrentSlide();
        }
    }

    /// <summary>
    /// Each Reregister method adds its listener again, and AddListener does not check for an
    /// existing one, so the click gets a second handler unless the first was removed.
    /// </summary>
    public void ReregisterGarageEvent() {
        btnGoToUpgrade.onClick.AddListener(GoToUpgrade);
    }

    public void ReregisterMissionEvent() {
        btnGoToMission.onClick.AddListener(GoToMission);
    }

    public void SkipCurrentSlide() {
        sliderUI.SkipCurrentSlide();
    }

    /// <summary>
    /// Only hides the garage button; nothing in the view shows it again.
    /// </summary>
    public void SetDisableCar() {
        btnGoToUpgrade.gameObject.SetActive(false);
    }

    private void OnClickButtonPopUpNewCar() {
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.POP_UP_BUY_CAR, false);
    }

    private void OnclickButtonPopUp3Drone() {
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.POP_UP_BUY_PACK_3_DRONE, false);
    }

    public void SetStatePopUpBuyCar(bool allowShow) {
        elementPopUpNewCar.SetActive(allowShow);
    }

    public void SetStatePopUp3Drone(bool allowShow) {
        elementPopUpNew3Drone.SetActive(allowShow);
    }

    public void ReregisterPiggyBankDetailEvent() {
        btnPiggy.onClick.AddListener(OnClickPiggyBank);
    }

    public void ReregisterMapEvent() {
        btnGoToMap.onClick.AddListener(OnClickGoToMap);
    }

    public void SetButtonNewDroneAvailable(bool isAvailable) {
        elementPopUpNewDrone.SetActive(isAvailable);
    }

    public void ShowDailyRewardVideo() {
        controller.OnClickOpenVideoRewardDaily();
    }

    public void ShowSpecialCountDown(string counterShow) {
        txtSpecialCountDown.text = counterShow;
    }

    public void PlayAnimGateOpen() {
        AudioAssistant.Shot("UI_DoorSlide");
        aimStart.Play("GateOpen");
    }

    public Button GetStartButton() {
        return btnPlay;
    }

    public Button GetMissionButton() {
        return btnGoToMission;
    }

    public Button GetGarageButton() {
        return btnGoToUpgrade;
    }

    public Button GetMapButton() {
        return btnGoToMap;
    }

    private void OnChangeNotifyGarage(int numberNoti) {
        // A count of 0 hides the badge by alpha but still sets the sprite, so numberNoti must be a
        // valid index into listSpriteNumberNofitication, zero included.
        canvasNotify.alpha = numberNoti > 0 ? 1f : 0f;
        imgNumberNotify.sprite = DataController.instance.dataResource.listSpriteNumberNofitication[numberNoti];
    }

    public void SetStateButtonWatchVideo(bool isAllow) {
        effectChestReward.SetActive(isAllow);
        // The chest effect and the daily-reward tween follow the same flag: on plays the tween,
        // off pauses it.
        if (isAllow) {
            tweenDailyReward.DOPlay();
        } else {
            tweenDailyReward.DOPause();
        }
    }

    private void OnChangeNotifyMission(int numberNoti) {
        // Same badge rule as the garage, applied to the mission count.
        canvasMissionNotify.alpha = numberNoti > 0 ? 1f : 0f;
        imgNumberMissionNotify.sprite = DataController.instance.dataResource.listSpriteNumberNofitication[numberNoti];
    }

    /// <summary>
    /// Private forwarders like this one keep the buttons bound to view methods while the logic
    /// stays in the controller.
    /// </summary>
    private void OnClickGoToMap() {
        controller.OnClickGoToMap();
    }

    private void OnClickButtonPlay() {
        controller.OnClickButtonPlay();
    }

    private void GoToUpgrade() {
        controller.GoToUpgrade();
    }

    private void GoToAvatarChooser() {
        controller.GoToAvatarChooser();
    }

    private void GoToMission() {
        controller.GoToMission();
    }

    private void GoToSetting() {
        controller.GoToSetting();
    }

    private void GoToShop() {
        controller.GoToShop();
    }

    private void OnClickPiggyBank() {
        controller.OnClickPiggyBank();
    }

    private void OnClickUpgradePiggyBank() {
        controller.OnClickUpgradePiggyBank();
    }

    public void UpdateAvatarPlayer(Sprite avatar) {
        imgAvatar.sprite = avatar;
    }

    public void UpdateAvatarCar(int indexCar, int currentSkin) {
        // Unlike InitSkinFirstTime, the skin is applied after Initialize(true) through
        // Skeleton.SetSkin, once the skeleton has been rebuilt from the new asset.
        skeletonCarUI.skeletonDataAsset = DataController.instance.dataResource.listCarUIAnim[indexCar];
        skeletonCarUI.Initialize(true);
        skeletonCarUI.Skeleton.SetSkin(StringHelper.CAR_SKIN_NAME[currentSkin]);
        // Restarts the looping idle on track 0; the coroutine started earlier reads AnimationState
        // afresh on each pass, so it keeps adding extras to the new skeleton.
        skeletonCarUI.AnimationState.SetAnimation(0, "idle_show", true);
    }

    public void SetUserLevel(string level) {
        txtUserLevel.text = level;
    }

    public void SetUserProgress(float progress) {
        // Written straight to Image.fillAmount, which Unity clamps to the range 0 to 1.
        imgFillLevelProgress.fillAmount = progress;
    }

    public void SetUserInformation(string information) {
        txtInforUser.text = information;
    }

    private IEnumerator I_changeAnim() {
        // counter starts at 0, so the first pass plays an extra at once and then resets the
        // counter to 2.
        float counter = 0f;
        // deltaTime is read once, when the coroutine starts, and is reused both as the wait
        // requested and as the decrement.
        float deltaTime = Time.deltaTime;
        while (true) {
            counter -= deltaTime;
            if (counter <= 0f) {
                counter = 2f;
                // Random.Range with int bounds excludes 2, so it returns 0 or 1 and each name has
                // an even chance.
                string animName = Random.Range(0, 2) == 1 ? "idle_light" : "idle_glass";
                // Track 1 with loop false plays once over the looping track-0 idle.
                skeletonCarUI.AnimationState.SetAnimation(1, animName, false);
            }
            yield return Yielders.Get(deltaTime);
        }
    }
}
