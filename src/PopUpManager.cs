/*
 * Shared modal dialog with two modes: a yes/no question and a single OK confirmation. Each Show
 * method activates the object, chooses which buttons appear, sets the texts and stores callbacks
 * in onClickOk and onPopUpHide. InitConstant must run first; it wires OK and No to ShowOff, Yes to
 * OnClicked, and the BackObj hide event to OnClosePopUp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour
{
    [SerializeField]
    private GameObject popUp;
    [SerializeField]
    private Text content;
    [SerializeField]
    private Button okBtn;
    [SerializeField]
    private Text txtOk;

    [SerializeField]
    private Button yesBtn;
    [SerializeField]
    private Text txtYes;

    [SerializeField]
    private Button noBtn;
    [SerializeField]
    private Text txtNo;

    private Action onClickOk;

    private Action onPopUpHide;

    [SerializeField]
    BackObj backObj;
    public void InitConstant()
    {
        okBtn.onClick.AddListener(ShowOff);
        noBtn.onClick.AddListener(ShowOff);
        yesBtn.onClick.AddListener(OnClicked);
        this.backObj.delegateOnThisPopUpHide += this.OnClosePopUp;
    }

    /// <summary>
    /// Yes hides the dialog, then runs the yes callback. The callback stays stored afterwards.
    /// </summary>
    private void OnClicked()
    {
        AudioAssistant.Shot("UI_setting_profile");
        popUp.SetActive(false);
        if (onClickOk != null)
        {
            onClickOk();
        }
    }
    /// <summary>
    /// Runs the hide callback when BackObj reports the dialog hidden. It does not clear the
    /// callback.
    /// </summary>
    private void OnClosePopUp()
    {
        if (onPopUpHide != null)
            this.onPopUpHide();
    }
    /// <summary>
    /// Runs and clears the hide callback only if the dialog was still visible, so a second click
    /// only plays the sound.
    /// </summary>
    private void ShowOff()
    {
        AudioAssistant.Shot("UI_setting_profile");
        if (!popUp.activeSelf) return;
        popUp.SetActive(false);
        if (onPopUpHide != null)
        {
            onPopUpHide();
            onPopUpHide = null;
        }
    }
    /// <summary>
    /// Uses localized default labels for both buttons. The no callback is stored as the hide
    /// callback, so it runs when No is pressed or when BackObj hides the dialog.
    /// </summary>
    public void ShowAskQuestion(string Content, Action clickYesDelegate, Action clickNoDelegate = null)
    {
        this.gameObject.SetActive(true);
        yesBtn.gameObject.SetActive(true);
        noBtn.gameObject.SetActive(true);
        okBtn.gameObject.SetActive(false);
        popUp.SetActive(true);
        content.text = Content;
        txtYes.text = Localization.Get(KeyLocalizationConfig.pop_up_btn_sure.ToString());
        txtNo.text = Localization.Get(KeyLocalizationConfig.pop_up_btn_no_thanks.ToString());
        this.onClickOk = clickYesDelegate;
        this.onPopUpHide = clickNoDelegate;

    }
    public void ShowAskQuestion(string Content, string contentYes, string contentNo, Action clickYesDelegate, Action clickNoDelegate = null)
    {
        this.gameObject.SetActive(true);
        yesBtn.gameObject.SetActive(true);
        noBtn.gameObject.SetActive(true);
        okBtn.gameObject.SetActive(false);
        popUp.SetActive(true);
        content.text = Content;
        txtYes.text = contentYes;
        txtNo.text = contentNo;
        this.onClickOk = clickYesDelegate;
        this.onPopUpHide = clickNoDelegate;
    }
    /// <summary>
    /// The callback runs when the dialog is closed with OK. The OK label keeps whatever text it
    /// last had.
    /// </summary>
    public void ShowComfirm(string Content, Action _clicked = null)
    {
        this.gameObject.SetActive(true);
        yesBtn.gameObject.SetActive(false);
        noBtn.gameObject.SetActive(false);
        okBtn.gameObject.SetActive(true);
        popUp.SetActive(true);
        content.text = Content;
        this.onPopUpHide = _clicked;
    }

    /// <summary>
    /// Same as the ShowComfirm above, but it also sets the OK label.
    /// </summary>
    public void ShowComfirm(string Content,string contentOk, Action _clicked = null)
    {
        this.gameObject.SetActive(true);
        yesBtn.gameObject.SetActive(false);
        noBtn.gameObject.SetActive(false);
        okBtn.gameObject.SetActive(true);
        txtOk.text = contentOk;
        popUp.SetActive(true);
        content.text = Content;
        this.onPopUpHide = _clicked;
    }
}
