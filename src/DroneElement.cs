/*
 * Shows a drone slot with its icon fitted to the background, a fill timer, and an effect marker
 * that slides from the start point toward the end point as time runs out. SetIcon must run before
 * SetFillTime, since it records the slide distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class DroneElement : MonoBehaviour {
    [SerializeField]
    private Image imgIcon, imgBg, iTimeDrones;
    [SerializeField]
    private GameObject effect;
    [SerializeField]
    private Transform tranStartEffect, tranEndEffect;

    private float distanceX;
    private Vector3 tempPosStart;

    private void OnEnable() {
        effect.transform.position = tranStartEffect.position;
        tempPosStart = tranStartEffect.position;
    }
    public void SetIcon(Sprite sprIcon) {
        imgIcon.sprite = sprIcon;
        imgIcon.SetNativeSize();
        Vector2 sizeBg = imgBg.rectTransform.sizeDelta;
        // Width becomes the background width plus 30, and height keeps the icon's aspect at the
        // background width, plus 20; e.g. a 200x100 icon on a 100-wide background ends 130 by 70.
        imgIcon.rectTransform.sizeDelta = new Vector2(sizeBg.x + 30, imgIcon.rectTransform.sizeDelta.y / (imgIcon.rectTransform.sizeDelta.x / sizeBg.x) + 20);
        distanceX = tranStartEffect.position.x - tranEndEffect.position.x;
    }

    public void SetFillTime(float currentTime, float maxTime) {
        iTimeDrones.fillAmount = currentTime/maxTime;
        // At full time the effect sits at the start point and at zero it reaches the end point;
        // maxTime must be nonzero.
        tempPosStart.x = tranStartEffect.position.x - distanceX * (1 - currentTime / maxTime);
        effect.transform.position = tempPosStart;
    }
}
