/*
 * One language option in the settings list. It builds a localization key from its language, passes
 * clicks to the controller to switch language, and redraws itself each time the current language
 * changes. The selected option shows one label on the selected sprite. Every other option shows
 * two labels on the unselected sprite: one looked up with this option's language passed to the
 * lookup, and one looked up without it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageElement : MonoBehaviour
{
    [SerializeField]
    private Image imgButton;
    [SerializeField]
    private Text txtStateSelect;
    [SerializeField]
    private Text txtStateUnSelectLanguageTrue;
    [SerializeField]
    private Text txtStateUnSelectLanguageSelect;
    [SerializeField]
    private Button btnElement;

    private SettingController controller;

    private int index;
    private Language language;
    private string keyLanguage;

    public void InitConstant(int index, Language language, SettingController controller)
    {
        this.index = index;
        this.controller = controller;
        this.language = language;
        // The button reference is optional; without it the element only displays state and never
        // triggers a language change.
        if(btnElement != null)
        {
            btnElement.onClick.AddListener(OnClickButton);
        }
        // Example: a Language value named English gives the key "language_lb_english", which is
        // reused for every lookup this element makes.
        keyLanguage = "language_lb_" + (language.ToString()).ToLower();
        
    }

    void OnClickButton()
    {
        AudioAssistant.Shot("UI_setting_profile");
        controller.ChangeLanguage(language);
    }

    public void OnLanguageChange(Language currentLanguage)
    {
        // The comparison is made against the language passed in, so every element in the list can
        // be refreshed with the same call.
        if(currentLanguage == language)
        {
            imgButton.sprite = DataController.instance.dataResource.spriteButtonSelected;
            txtStateSelect.gameObject.SetActive(true);
            txtStateSelect.text = Localization.Get(keyLanguage);
            txtStateUnSelectLanguageTrue.gameObject.SetActive(false);
            txtStateUnSelectLanguageSelect.gameObject.SetActive(false);
        }
        else
        {
            imgButton.sprite = DataController.instance.dataResource.spriteButtonUnSelect;
            txtStateSelect.gameObject.SetActive(false);
            txtStateUnSelectLanguageTrue.gameObject.SetActive(true);
            txtStateUnSelectLanguageSelect.gameObject.SetActive(true);
            // This label is the only lookup that passes the element's own language rather than
            // using the active one.
            txtStateUnSelectLanguageTrue.text = Localization.Get(keyLanguage, language);
            txtStateUnSelectLanguageSelect.text = Localization.Get(keyLanguage);
        }
    }
}
