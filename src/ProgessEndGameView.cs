/*
 * Drives the end-of-run progress panel: a circular exp bar with a marker riding its rim, tweened
 * coin, gem and percent texts, and a short kill animation for each rival. Init must be called
 * first, as it links the controller that receives skip clicks and sets up the level display.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class ProgessEndGameView : MonoBehaviour
{
    public Image fillPercent;
    public RectTransform itemRunFollow;
    
    [SerializeField] private Text txtCash;
    [SerializeField] private Text txtDiamond;
    [SerializeField] private Text txtPercent;

    [SerializeField] private SimpleDataUIShow showLevel;

    [SerializeField] private Image imgRival;
    [SerializeField] private Image imgXmark;
    [SerializeField] private Tween tweenXMark;
    [SerializeField] private Text txtRivalName;
    [SerializeField] private Transform circleTrans;
    [SerializeField] private CanvasGroup canvasGroupRival;
    [SerializeField] private Button btnSkip;
    [SerializeField] private GameObject x2CoinShow;

    private ProgessEndGameCotroller controller;

    private Vector3 localPosition = Vector3.zero;
    private Vector3 localAngles = Vector3.zero;

    /// <summary>
    /// Each call adds another listener to the skip button.
    /// </summary>
    public void Init(ProgessEndGameCotroller controller)
    {
        this.controller = controller;

        showLevel.Init(DataController.instance);
        btnSkip.onClick.AddListener(Skip);
    }

    void Skip()
    {
        controller.OnCliclSkip();
    }

    /// <summary>
    /// percent is a 0 to 1 fraction of a full turn. The marker sits on a circle of radius 119,
    /// starting at the right and moving clockwise, and is turned to follow the rim; e.g. 0.25 puts
    /// it at (0, -119) with a z angle of -90.
    /// </summary>
    public void IncreasePercent(float percent)
    {
        localPosition.x = 119 * Mathf.Cos(percent * 2 * Mathf.PI);
        localPosition.y = -119 * Mathf.Sin(percent * 2 * Mathf.PI);
        localAngles.z = -percent * 360;
        fillPercent.fillAmount = percent;
        itemRunFollow.localPosition = localPosition;
        itemRunFollow.localEulerAngles = localAngles;
    }

    public void DoKillRival(Sprite avatarRival, string nameRival)
    {
        StartCoroutine(IDoKillRival(avatarRival, nameRival));
    }

    public void ActiveCanvasGroup(bool isActive)
    {
        canvasGroupRival.alpha = isActive?1:0;
    }

    /// <summary>
    /// Resets the mark to double size and transparent and the avatar to its normal material, then
    /// after 0.2 s fades and shrinks the mark in while greying the avatar, and 0.2 s later gives
    /// the circle a small punch.
    /// </summary>
    IEnumerator IDoKillRival(Sprite avatarRival, string nameRival)
    {
        imgXmark.transform.localScale = Vector3.one * 2;
        imgRival.material = null;
        imgXmark.color = Color.clear;
        imgRival.sprite = avatarRival;
        txtRivalName.text = nameRival;
        yield return Yielders.Get(0.2f);
        imgXmark.DOColor(Color.white, 0.2f);
        imgXmark.transform.DOScale(Vector3.one, 0.2f);
        imgRival.material = DataController.instance.dataResource.matGrayScale;
        yield return Yielders.Get(0.2f);
        circleTrans.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.2f, 10, 1);
    }

    public void ShowPercent(string value)
    {
        // The value is followed by a percent sign, e.g. "75 %".
        txtPercent.DOText(string.Format("{0} %", value), 0.5f);
    }

    public void ShowCash(string value)
    {
        txtCash.DOText(value, 0.5f);
    }

    public void ShowDiamond(string value)
    {
        txtDiamond.DOText(value, 0.5f);
    }

    public void SetStateGoX2CoinPack(bool isShow)
    {
        x2CoinShow.SetActive(isShow);
    }
}
