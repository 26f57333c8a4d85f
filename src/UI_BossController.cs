/*
 * Boss HUD controller: at start it shows the avatar chosen by the level's boss data. It then
 * passes boss HP changes to the viewer and fades the panel fully in when the boss appears, the
 * same event on which UI_EnemyController fades its own panel out.
 */
using UnityEngine;

public class UI_BossController : AbsSceneGamePlayController, IListenObserver {
    UI_BossViewer uiBossViewer;

    public override void InitConstant() {
        base.InitConstant();
        uiBossViewer = GetComponent<UI_BossViewer>();
        InitListenObserver();

        var idSprite = DataController.instance.UserProfile.levelBossData.idSpriteBoss;
        var sprite = DataController.instance.dataResource.listAvatarBoss[idSprite];
        SetAvatar(sprite);
    }

    public void InitListenObserver() {
        scenePlayController.evenGamePlayManager.OnBossHPChange += OnHpChange;
        scenePlayController.evenGamePlayManager.OnBossAppear += OnBossAppear;
    }

    public void OnHpChange(float hpMax, float hpCurrent) {
        uiBossViewer.SetHpBar(hpMax, hpCurrent);
    }

    public void OnBossAppear() {
        FadePanel(1f);
    }

    public void FadePanel(float value) {
        uiBossViewer.FadePanel(value);
    }

    void SetAvatar(Sprite avatar) {
        uiBossViewer.SetAvatar(avatar);
    }
}
