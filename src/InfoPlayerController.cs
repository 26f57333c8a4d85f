/*
 * Feeds the player HUD: subscribes to the gameplay event manager for HP, armor, coin, score and
 * gem changes and passes each value to InfoPlayerViewer, and sets the profile avatar once at
 * start.
 */
using UnityEngine;

public class InfoPlayerController : AbsSceneGamePlayController, IListenObserver {
    InfoPlayerViewer infoPlayerViewer;



    public override void InitConstant() {
        base.InitConstant();
        // The viewer is fetched and initialized before any subscription, because every handler
        // writes through it.
        infoPlayerViewer = GetComponent<InfoPlayerViewer>();
        infoPlayerViewer.InitConstant(this);

        InitListenObserver();

        SetAvatarPlayer();
    }

    public void InitListenObserver() {
        scenePlayController.evenGamePlayManager.OnPlayerHPChange += OnHpChange;
        scenePlayController.evenGamePlayManager.OnPlayerAmorChange += OnAmorChange;
        scenePlayController.evenGamePlayManager.OnCrashChange += OnCrashChange;
        scenePlayController.evenGamePlayManager.OnScoreChange += OnScoreChange;
        scenePlayController.evenGamePlayManager.OnGemChange += OnGemChange;
    }

    public void OnHpChange(float hpMax, float hpCurrent) {
        infoPlayerViewer.SetHpBar(hpMax, hpCurrent);
    }

    void OnAmorChange(float amorMax, float amorCurrent) {
        infoPlayerViewer.SetArmorBar(amorMax, amorCurrent);
    }

    void OnCrashChange(int value) {
        infoPlayerViewer.SetCoin(value);
    }

    void OnScoreChange(int value) {
        infoPlayerViewer.SetScore(value);
    }

    void OnGemChange(int value) {
        infoPlayerViewer.SetDiamond(value);
    }

    void SetAvatarPlayer() {
        // The saved avatar index is turned into a sprite by the resource data's GetAvatarRival.
        var idAvatar = dataController.UserProfile.dataPlayer.avatarIndex;
        var avatar = dataController.dataResource.GetAvatarRival(idAvatar);

        infoPlayerViewer.SetAvatar(avatar);
    }
}
