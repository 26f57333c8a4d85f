/*
 * Settings screen view. InitConstant wires each button and the sensitivity slider to private
 * handlers that only call the controller. It also builds one LanguageElement per configured
 * language and then marks the active one. The controller pushes state back through the SetState
 * methods, which toggle the on-state objects, set the slider and show or hide the language panel.
 * The language elements are created in the same order as listLanguages, so the two lists share
 * indexes.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using System.Collections.Generic;

public class SettingView : SerializedMonoBehaviour
{
    //Music button.

    [SerializeField]
    private Button btnMusic;

    [SerializeField]
    private GameObject objMusic;

    //Sound button.
    [SerializeField]
    private Button btnSound;

    [SerializeField]
    private Button btnPage;

    [SerializeField]
    private Button btnShare;

    //Language button.
    [SerializeField]
    private Button btnLanguage;

    //Language button.
    [SerializeField]
    private Button btnLanguageOk;

    //Pannel language.
    [SerializeField]
    private GameObject pnLanguages;

    [SerializeField]
    private GameObject objSound;

    //Text version.
    [SerializeField]
    private Text txtVersion;

    [SerializeField]
    private ContentScaler contentScaler;

    [SerializeField]
    private Slider controlSensitivity;

	// click language
	[Header("Language")]
	[SerializeField]
	private LanguageElement languageElement;

	[SerializeField]
	private Transform transElementParent;

	[SerializeField]
	private List<Language> listLanguages;

	private List<LanguageElement> listLanguageElements = new List<LanguageElement>();


    private SettingController controller;

    public void InitConstant(SettingController settingController)
    {
        controller = settingController;
        // The scaler is initialized before the listeners and language elements are set up.
        contentScaler.Init();

        //Init function for button.
        btnMusic.onClick.AddListener(OnMusicChange);
        btnSound.onClick.AddListener(OnSoundChange);
        btnPage.onClick.AddListener(OnClickPage);
        btnShare.onClick.AddListener(OnClickShare);
        btnLanguage.onClick.AddListener(OnPanelLanguageChange);
        // The language button and its OK button call the same toggle, so the OK button closes the
        // panel that the language button opened.
        btnLanguageOk.onClick.AddListener(OnPanelLanguageChange);
        controlSensitivity.onValueChanged.AddListener(OnSensitivityChange);
		// The language elements are built after the controller is stored, because each element
		// receives it and sends clicks to it.
		InitLanguageElement();
    }

	public void InitLanguageElement()
	{
		for (int i = 0; i < listLanguages.Count; i++)
		{
			LanguageElement element = Instantiate(languageElement);
			element.InitConstant(i, listLanguages[i], controller);
			element.transform.SetParent(transElementParent, false);
			listLanguageElements.Add(element);
		}
		// The saved language string is converted back to a Language value, so the matching element
		// starts out selected.
		OnLanguageChange(MzU.ParseEnum<Language>(Localization.language));
    }

	public void InitState ()
	{

	}

    /// <summary>
    /// Music state.
    /// </summary>
    /// <param name="isOn"></param>
    public void SetStateMusic(bool isOn)
    {
        objMusic.SetActive(isOn);
    }

    //Sọund state.
    public void SetStateSound(bool isOn)
    {
        objSound.SetActive(isOn);
    }

    //Set state sensitivity.
    public void SetStateControllSensi(float value)
    {
        // The stored sensitivity is one higher than the slider value, and anything below 1 clamps
        // the slider to 0. Example: a stored 2.5 shows as 1.5 on the slider.
        float temValue = value - 1;
        if (temValue < 0)
        {
            temValue = 0;
        }
        controlSensitivity.value = temValue;
    }

    //Music changed.
    private void OnMusicChange()
    {
        controller.OnMusicChange();
    }

    //Sound changed.
    private void OnSoundChange()
    {
        controller.OnSoundChange();
    }

    //Sensitivity changed.
    private void OnSensitivityChange(float value)
    {
        controller.OnSensiChange(value);
    }

    //Entered state page.
    private void OnClickPage()
    {
        controller.OnClickPage();
    }

    //Entered share.
    private void OnClickShare()
    {
        controller.OnClickShare();
    }

    //Entered open panel language.
    private void OnPanelLanguageChange()
    {
        controller.OnPanelLanguageChange();
    }

    //Set state panel language.
    public void SetStateLanguage(bool isOn)
    {
        pnLanguages.SetActive(isOn);
    }

    //Language changed.
    public void OnLanguageChange(Language language)
    {
		// This loop runs over listLanguages but indexes listLanguageElements, so it depends on
		// InitLanguageElement having built exactly one element for each language.
		for (int i = 0; i < listLanguages.Count; i++)
		{
			listLanguageElements[i].OnLanguageChange(language);
		}
    }

    public void SetVersionGame(string version)
    {
        // The localized text is used as a format string, and the version is inserted into its
        // placeholder.
        txtVersion.text = string.Format(Localization.Get(KeyLocalizationConfig.setting_lb_version.ToString()), version);
    }
}
