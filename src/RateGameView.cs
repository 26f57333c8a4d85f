/*
 * Runs the star-rating panel. OnClickStar lights stars, and OnClickRate counts the lit stars and
 * hands the count to RateController, or types a prompt when none are lit. The close button,
 * no-thanks and disabling the screen each clear RateController.IsShowing so the panel can be
 * offered again. InitConstant must run first, since it fetches the BackObj that InitState uses.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RateGameView : AbsExtraScreenController
{
    private BackObj backObj;
    public Image[] starsActive;
    [Header("UI")]
    public Text textDialog;

    private int rate;

    public override void InitConstant()
    {
        base.InitConstant();
        backObj = GetComponent<BackObj>();
        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        for (int i = 0; i < starsActive.Length; i++)
        {
            starsActive[i].enabled = false;
        }
        // Stops any running typing tween before resetting the prompt text.
        DOTween.Kill(textDialog, false);
        textDialog.text = Localization.Get(KeyLocalizationConfig.rating_lb_rate_us_des_1.ToString());
        backObj.closeBtn.onClick.AddListener(() =>
        {
            DataController.instance.rateController.IsShowing = false;
        });
    }

    public override void OnScreenDisable()
    {
        base.OnScreenDisable();
        DataController.instance.rateController.IsShowing = false;
    }

    public void OnClickRate()
    {
        rate = 0;
        // The rate is recounted from the enabled stars rather than taken from the field.
        for (int i = 0; i < starsActive.Length; i++)
        {
            if (starsActive[i].enabled)
            {
                rate++;
            }
        }

        if (rate != 0)
        {
            backObj.DoOff();
            DataController.instance.rateController.StarChoisseHandle(rate);
            AudioAssistant.Shot("UI_setting_profile");
        }
        else
        {
            DOTween.Kill(textDialog, false);
            textDialog.text = string.Empty;
            // Clears the text, then types the second prompt over 0.7 seconds.
            textDialog.DOText(Localization.Get(KeyLocalizationConfig.rating_lb_rate_us_des_2.ToString()), 0.7f);
            AudioAssistant.Shot("UI_main_rank");
        }
    }

    public void OnClickNoThank()
    {
        backObj.DoOff();
        DataController.instance.rateController.IsShowing = false;
    }
    

    public void OnClickStar(int idStar)
    {
        int length = starsActive.Length;
        // Lights stars 0 through idStar and turns off any above them. For example, with five stars
        // lit, idStar 1 leaves two lit.
        if (idStar < length - 1 && starsActive[idStar + 1].enabled)
        {
            for (int i = idStar + 1; i < starsActive.Length; i++)
            {
                starsActive[i].enabled = false;
            }
        }
        for (int i = 0; i < idStar + 1; i++)
        {
            starsActive[i].enabled = true;
        }
        rate = idStar + 1;

        AudioAssistant.Shot("UI_main_shop");
    }
}
