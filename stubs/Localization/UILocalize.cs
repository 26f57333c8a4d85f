// Stand-in for the localization plugin (global UILocalize): puts the text of its key, in the current
// language, into the Text on the same object when enabled and when the language changes.
using UnityEngine;
using UnityEngine.UI;

public class UILocalize : LocalizeBehaviour
{
    public string key;

    private void OnEnable()
    {
        OnLocalize();
    }

    public override void OnLocalize()
    {
        if (string.IsNullOrEmpty(key))
            return;
        Text label = GetComponent<Text>();
        if (label != null)
            label.text = Localization.Get(key);
    }
}
