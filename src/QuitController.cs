/*
 * Controller for the quit confirmation screen. InitConstant finds the QuitView on the same object,
 * runs the base setup, wires the view and fills its texts. Each InitState refills the texts from
 * Localization, so a language change is picked up.
 */
using UnityEngine;

public class QuitController: AbsExtraScreenController
{
    QuitView quitView;
    public override void InitConstant()
    {
        quitView = GetComponent<QuitView>();
        base.InitConstant();
        quitView.InitConstant();
        quitView.InitState(Localization.Get(KeyLocalizationConfig.pop_up_quit_content.ToString()),
            Localization.Get(KeyLocalizationConfig.pop_up_quit_stay.ToString()),
                Localization.Get(KeyLocalizationConfig.pop_up_quit_leave.ToString()));
    }

    public override void InitState()
    {
        base.InitState();
        quitView.InitState(Localization.Get(KeyLocalizationConfig.pop_up_quit_content.ToString()),
            Localization.Get(KeyLocalizationConfig.pop_up_quit_stay.ToString()),
                Localization.Get(KeyLocalizationConfig.pop_up_quit_leave.ToString()));
    }
}
