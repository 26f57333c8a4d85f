/*
 * Enemy HUD view: plain setters write the score, name and avatar, and FadePanel tweens the
 * CanvasGroup alpha to the given value over one second, so 0 hides the whole panel along with its
 * children.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_EnemyViewer : MonoBehaviour {
    const float TIME_FADE_PANEL = 1f;

    [SerializeField] Text txtScore;
    [SerializeField] Text txtBossFight;
    [SerializeField] Text txtName;
    [SerializeField] Image iAvatar;
    [SerializeField] GameObject infoEnemy;
    [SerializeField] CanvasGroup canvasGroup;

    UI_EnemyController uiEnemyController;


    public void InitConstant(UI_EnemyController uiEnemyController) {
        this.uiEnemyController = uiEnemyController;
    }

    public void SetScore(int score) {
        txtScore.text = score.ToString();
    }

    public void SetName(string name) {
        txtName.text = name;
    }

    public void SetAvatar(Sprite avatar) {
        iAvatar.sprite = avatar;
    }

    public void FadePanel(float value) {
        canvasGroup.DOFade(value, TIME_FADE_PANEL);
    }
}
