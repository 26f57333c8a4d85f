/*
 * Drives the settings screen. On setup it gives the view the saved sensitivity, the music and
 * sound flags and the app version. Afterwards each view event toggles audio, saves sensitivity,
 * opens an external link, toggles the language panel or switches language. Switching language sets
 * the active language, redraws the options, refreshes every LocalizeBehaviour found in the scene,
 * and rewrites the version label through the new localized format.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class SettingController : AbsExtraScreenController
{
	private SettingView settingView;

	private bool isOpenPanelLanguage;

	public override void InitConstant ()
	{
		settingView = GetComponent<SettingView>();
		settingView.InitConstant(this);
		base.InitConstant();
		settingView.SetStateControllSensi(dataController.UserProfile.dataPlayer.sensitivity);
		// The view shows music and sound as on, so the mute and quiet flags are negated before
		// they are passed in.
		settingView.SetStateMusic(!dataController.audioAssitant.mute);
		settingView.SetStateSound(!dataController.audioAssitant.quiet_mode);
		settingView.SetVersionGame(Application.version);
        isOpenPanelLanguage = false;
    }

    //Hàm Music change.
    public void OnMusicChange()
	{
		dataController.audioAssitant.MuteButton();

		settingView.SetStateMusic(!dataController.audioAssitant.mute);
	}

    //Hàm Sound change.
    public void OnSoundChange()
	{
		dataController.audioAssitant.QuietButton();

		settingView.SetStateSound(!dataController.audioAssitant.quiet_mode);
	}

    //Hàm Sensitivity change.
    public void OnSensiChange(float value)
	{
		// The slider value is saved one higher, and SettingView subtracts one when loading it, so
		// a slider at 0 stores a sensitivity of 1.
		float realSensi = value + 1;
		dataController.UserProfile.UpdateSensitivity(realSensi);
	}

    //Hàm Page.
    public void OnClickPage()
	{
        AudioAssistant.Shot("UI_setting_profile");
        Application.OpenURL("fb://page/100000000000001");
	}

    //Hàm Share.
    public void OnClickShare()
	{
        AudioAssistant.Shot("UI_setting_profile");
        Application.OpenURL("fb://group/100000000000002");
	}

    //Hàm open panel language.
    public void OnPanelLanguageChange()
    {
        AudioAssistant.Shot("UI_setting_profile");
        // The panel state is held here rather than read from the view, so the language button and
        // the OK button both simply flip it.
        isOpenPanelLanguage = !(isOpenPanelLanguage);
        settingView.SetStateLanguage(isOpenPanelLanguage);
    }

    public void ChangeLanguage(Language language)
    {
        Localization.language = language.ToString();
        settingView.OnLanguageChange(language);
        // FindObjectsOfType returns only active objects, so localized text that is inactive at
        // this moment is not refreshed by this loop.
        var localizers = FindObjectsOfType<LocalizeBehaviour>();
        for (int i = 0; i < localizers.Length; i++)
        {
            localizers[i].OnLocalize();
        }
		// The version label is rebuilt because its format string comes from localization and
		// changes with the language.
		settingView.SetVersionGame(Application.version);
	}
}
