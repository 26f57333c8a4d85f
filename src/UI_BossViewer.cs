/*
 * Boss HUD view: HP tweens to current over max in one second, with negatives held at 0 and
 * DOTween's global default switched to unscaled time. The panel fades to the given alpha over one
 * second through its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_BossViewer : MonoBehaviour {
    const float TIME_FILL_HP_BAR = 1f;
    const float TIME_FADE_PANEL = 1f;
    [SerializeField] Image iHP;
    [SerializeField] Image imageAvatar;
    [SerializeField] CanvasGroup canvasGroup;

    UI_EnemyController uiEnemyController;


    public void InitConstant(UI_EnemyController uiEnemyController) {
        this.uiEnemyController = uiEnemyController;
    }

    public void SetHpBar(float hpMax, float hpCurrent) {
        float process = hpCurrent / hpMax;
        if (process < 0) {
            process = 0;
        }

        DG.Tweening.DOTween.defaultTimeScaleIndependent = true;
        iHP.DOFillAmount(process, TIME_FILL_HP_BAR);
    }

    public void FadePanel(float value) {
        canvasGroup.DOFade(value, TIME_FADE_PANEL);
    }

    public void SetAvatar(Sprite avatar) {
        imageAvatar.sprite = avatar;
    }
}
