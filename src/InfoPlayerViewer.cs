/*
 * Shows the player HUD: HP as a one-second fill tween, armor as an instant fill, score and gems as
 * plain numbers, and coins through Utils.RoundBigNumber with a FastString that InitConstant
 * creates, so InitConstant must run before SetCoin.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InfoPlayerViewer : MonoBehaviour {
    const float TIME_FILL_HP_BAR = 1f;
    [SerializeField] private Image iHP;
    [SerializeField] private Image iAmor;
    [SerializeField] private Text txtScore;
    [SerializeField] private Text txtCoin;
    [SerializeField] private Image iAvatar;
    [SerializeField] private Text txtDiamond;
    [SerializeField] private GameObject pnDiamond;

    InfoPlayerController infoPlayerControler;
    FastString fastStringCoin;

    public void InitConstant(InfoPlayerController infoPlayerControler) {
        this.infoPlayerControler = infoPlayerControler;
        fastStringCoin = new FastString(8);
    }

    public void SetScore(int score) {
        txtScore.text = score.ToString();
    }

    public void SetCoin(int coin) {
        txtCoin.text = Utils.RoundBigNumber(fastStringCoin, coin);
    }

    public void SetDiamond(int diamond) {
        // The gem panel turns on the first time a positive count arrives and is never turned off
        // here.
        if (diamond > 0 && !pnDiamond.activeInHierarchy) {
            SetStatePanelDiamond(true);
        }

        txtDiamond.text = diamond.ToString();
    }

    public void SetAvatar(Sprite avatar) {
        iAvatar.sprite = avatar;
    }

    public void SetHpBar(float hpMax, float hpCurrent) {
        // With hpMax 200 and hpCurrent 50 the bar fills to 0.25, and a negative result is held at
        // 0. A zero hpMax does not throw, because this is float division.
        float process = hpCurrent / hpMax;
        if (process < 0) {
            process = 0;
        }

        // Sets DOTween's global default so that every tween created from now on ignores
        // Time.timeScale and keeps moving while the game is slowed or paused.
        DG.Tweening.DOTween.defaultTimeScaleIndependent = true;
        iHP.DOFillAmount(process, TIME_FILL_HP_BAR);
    }

    public void SetArmorBar(float amorMax, float amorCurrent) {
        float process = amorCurrent / amorMax;
        if (process < 0) {
            process = 0;
        }

        iAmor.fillAmount = process;
    }

    public void SetStatePanelDiamond(bool state) {
        pnDiamond.SetActive(state);
    }
}
