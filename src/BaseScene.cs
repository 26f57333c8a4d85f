/*
 * Base of a scene's root controller. Each frame it watches the back key (Escape, the Android back
 * button): the topmost open popup (BackObj) gets it first, and only with no popup open does the
 * scene itself get OnBaseBack.
 */
using UnityEngine;

public class BaseScene : MonoBehaviour
{
    public static BaseScene current;

    protected virtual void OnEnable()
    {
        current = this;
    }

    protected virtual void OnDisable()
    {
        if (current == this)
        {
            current = null;
        }
    }

    protected virtual void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        if (BackObj.BackTopShowing())
        {
            return;
        }
        OnBaseBack();
    }

    protected virtual void OnBaseBack()
    {
        AudioAssistant.Shot(StringHelper.SOUND_UI_OK_BACK);
    }
}
