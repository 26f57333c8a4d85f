/*
 * Keeps the lobby view in step with player data and turns its clicks into actions. InitConstant
 * sets up the view, the car skin and the avatar, and subscribes to three EventMainMenuManager
 * events, which OnDestroy removes again. InitState and the two UpdateStateButton methods combine
 * PlayerPrefs flags with purchase state to show or hide lobby pop-up elements. Navigation clicks
 * play a sound and open extra panels by index, while Play spends fuel and loads the next scene.
 */
using UnityEngine;

public class LobbyScreenUIController : AbsMainMenuController {
    private LobbyScreenView lobbyView;

    /// <summary>
    /// Stored in PlayerPrefs as 1 or 0, and false when the key is absent, so once set the flag
    /// survives restarts.
    /// </summary>
    public bool isShowPopUpBuyCar {
        get {
            return PlayerPrefs.GetInt("isShowPopUpBuyCar", 0) == 1;
        }
        set {
            PlayerPrefs.SetInt("isShowPopUpBuyCar", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Same 1/0 PlayerPrefs scheme under its own key.
    /// </summary>
    public bool isShowPopUp3Drone {
        get {
            return PlayerPrefs.GetInt("isShowPopUp3Drone", 0) == 1;
        }
        set {
            PlayerPrefs.SetInt("isShowPopUp3Drone", value ? 1 : 0);
        }
    }

    public override void InitConstant() {
        // Runs first so that dataController is assigned before the profile reads below.
        base.InitConstant();
        lobbyView = GetComponent<LobbyScreenView>();
        int idVehicle = dataController.UserProfile.dataPlayer.idVehicleSelect;
        // The vehicle id must map in HASH_ID_VEHICLE; the result indexes the view's list of car
        // animation assets.
        int indexVehicle = DataConfig.HASH_ID_VEHICLE[idVehicle];
        lobbyView.InitConstant(this);
        lobbyView.InitSkinFirstTime(indexVehicle, dataController.UserProfile.GetDataVehicle(idVehicle).currentSkin);
        EventMainMenuManager.instance.delegateOnCarChange += UpdateAvatarCar;
        EventMainMenuManager.instance.delegateOnStateAvailableDailyRewardChange += InitStateVideoRewardButton;
        EventMainMenuManager.instance.delegateOnAvatarChange += UpdateAvatarUser;
        UpdateAvatarUser();
        InitStateVideoRewardButton();
        // Called directly because isInit only becomes true in base.InitConstant, so an OnEnable
        // that ran before this call did nothing.
        InitState();
    }

    private void OnDestroy() {
        // Removes exactly the three handlers added in InitConstant, so the manager keeps no
        // delegates to this destroyed object.
        EventMainMenuManager.instance.delegateOnCarChange -= UpdateAvatarCar;
        EventMainMenuManager.instance.delegateOnAvatarChange -= UpdateAvatarUser;
        EventMainMenuManager.instance.delegateOnStateAvailableDailyRewardChange -= InitStateVideoRewardButton;
    }

    /// <summary>
    /// Sets the persistent flag and refreshes at once; the element still stays hidden if the
    /// boss-gun car is unlocked.
    /// </summary>
    public void ActivePopUpBuyCar() {
        isShowPopUpBuyCar = true;
        UpdateStateButtonPopUpBuyCar();
    }

    public void ActivePopUp3Drone() {
        isShowPopUp3Drone = true;
        UpdateStateButtonPopUp3Drone();
    }

    public void UpdateStateButtonPopUp3Drone() {
        // Shown only when the flag is set and the pack is unbought: flag true with the pack bought
        // gives false.
        lobbyView.SetStatePopUp3Drone(isShowPopUp3Drone && !dataController.UserProfile.dataPlayer.isBought3DronePack);
        // The slider skips its current slide whatever state was just set.
        lobbyView.SkipCurrentSlide();
    }

    public void UpdateStateButtonPopUpBuyCar() {
        // Same rule, with the CAR_BOSS_GUN unlock taking the place of a purchase.
        lobbyView.SetStatePopUpBuyCar(isShowPopUpBuyCar && !dataController.UserProfile.IsThisCarUnlock((int)ShopItemId.CAR_BOSS_GUN));
    }

    public override void InitState() {
        base.InitState();
        UpdateStateButtonPopUpBuyCar();
        UpdateStateButtonPopUp3Drone();
        lobbyView.SetButtonNewDroneAvailable(!dataController.UserProfile.dataPlayer.isBoughtTimeVoyagerPack);
        // This only ever turns the special element off; with limited energy its state is left as
        // it was.
        if (dataController.UserProfile.dataPlayer.isUnlimitedEnergy) {
            lobbyView.SetStateSpecialObject(false);
        }
    }

    private void InitStateVideoRewardButton() {
        // Reads the allow-show state from the menu's daily watch-video manager, and runs again
        // whenever that state changes.
        lobbyView.SetStateButtonWatchVideo(UISceneMenuController.instance.watchVideoDailyManager.GetStateAllowShow);
    }

    private void UpdateAvatarUser() {
        int avatarIndex = dataController.UserProfile.dataPlayer.avatarIndex;
        Sprite avatar = dataController.dataResource.GetAvatarRival(avatarIndex);
        lobbyView.UpdateAvatarPlayer(avatar);
    }

    public void OnClickGoToMap() {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.GROUND_LEVEL, false);
    }

    public void OnClickButtonPlay() {
        // Unlimited energy skips the fuel check and costs nothing.
        if (!dataController.UserProfile.dataPlayer.isUnlimitedEnergy) {
            int fuel = dataController.UserProfile.dataPlayer.fuel;
            // Fuel of 0 or less shows the buy-energy question, whose yes goes to the shop, and
            // returns before anything is logged or loaded. Fuel of 1 or more continues, and
            // UpdateFuel(-1) spends one.
            if (fuel <= 0) {
                bool isAllowWatchVideo = false;
                if (isAllowWatchVideo) {
                    dataController.popUpManager.ShowAskQuestion(
                        Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_energy_or_watch_ads.ToString()),
                        Localization.Get(KeyLocalizationConfig.pop_up_btn_watch_video.ToString()),
                        Localization.Get(KeyLocalizationConfig.pop_up_btn_go_shop.ToString()),
                        WatchVideo,
                        OnUserVideClickNo);
                } else {
                    dataController.popUpManager.ShowAskQuestion(
                        Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_energy.ToString()),
                        EventMainMenuManager.instance.OnGoToShop,
                        null);
                }
                return;
            }
            dataController.UserProfile.UpdateFuel(-1);
        }
        // From here on the run is committed: analytics, the play-time and job counters, the start
        // sound and the play counter are all updated before the scene change.
        Analystics.LogPlay(dataController.UserProfile.dataPlayer.levelBoss, dataController.UserProfile.dataPlayer.idVehicleSelect);
        dataController.UserProfile.UpdateTimePlayToAdsPlay();
        dataController.UserProfile.UpdateQuantityJob(205);
        AudioAssistant.Shot("start");
        ResultCollection.Instance.timePlayGame++;
        DataController.instance.GoToNextScene();
    }

    public void OnClickOpenVideoRewardDaily() {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel(15, false);
    }

    private void OnUserVideClickNo() {
        Analystics.LogCloseVideoRewardAds(AdsType.energy);
        EventMainMenuManager.instance.OnGoToShop();
    }

    private void WatchVideo() {
        Singleton<RocketRewardAds>.Instance.Show(null, OnVideoRewardClose, VideoReason.BOOST);
        Analystics.LogShowVideoRewardAds(AdsType.energy);
    }

    private void OnVideoRewardClose(ShowResult result) {
        switch (result) {
            case ShowResult.Failed:
                Analystics.LogFailledVideoRewardAds(AdsType.energy);
                break;
            case ShowResult.Finished:
                Analystics.LogFinishedVideoRewardAds(AdsType.energy);
                Analystics.LogPlay(dataController.UserProfile.dataPlayer.levelBoss, dataController.UserProfile.dataPlayer.idVehicleSelect);
                DataController.instance.GoToNextScene();
                AudioAssistant.Shot("start");
                break;
            case ShowResult.Skipped:
                Analystics.LogSkippedVideoRewardAds(AdsType.energy);
                break;
        }
    }

    public void GoToUpgrade() {
        // Panel indices in these handlers are raw numbers; only GoToMission passes true as the
        // second argument.
        EventMainMenuManager.instance.OnClickOpenExtraPanel(0, false);
    }

    public void GoToAvatarChooser() {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel(6, false);
    }

    public void GoToMission() {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel(1, true);
    }

    public void GoToSetting() {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel(5, false);
    }

    public void UpdateAvatarCar() {
        int idVehicle = DataController.instance.UserProfile.dataPlayer.idVehicleSelect;
        // Same lookup as in InitConstant; it runs on each car-change event to swap the lobby car.
        int indexVehicle = DataConfig.HASH_ID_VEHICLE[idVehicle];
        lobbyView.UpdateAvatarCar(indexVehicle, dataController.UserProfile.GetDataVehicle(idVehicle).currentSkin);
    }

    public void GoToShop() {
        EventMainMenuManager.instance.OnGoToShop();
    }

    public void OnClickPiggyBank() {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel(18, false);
    }

    public void OnClickUpgradePiggyBank() {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel(19, false);
    }
}
