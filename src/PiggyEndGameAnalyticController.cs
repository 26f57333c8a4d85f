/*
 * Drives the piggy panel on the end-game screen only while the piggy is in the collect-percent
 * state. InitFirst resolves the view and shows the starting bar. Init later animates to the
 * current percent, so InitFirst must run first to set the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiggyEndGameAnalyticController : MonoBehaviour
{
    private PiggyEndGameAnalyticView view;

    public void InitFirst()
    {
        StatePiggy statePiggy = Singleton<PiggyController>.Instance.GetStatePiggy();
        if(view == null)
        {
            view = GetComponent<PiggyEndGameAnalyticView>();
        }

        if (statePiggy == StatePiggy.PiggyCollectPercent)
        {
            view.ShowFirst();

            // A pending cooldown-finished flag is set to -1 and RELOAD_NOTY_PIGGY is posted so
            // listeners refresh their notices.
            if(DataController.instance.PiggyProfile.PiggyHasCoolDowned == 1)
            {
                DataController.instance.PiggyProfile.PiggyHasCoolDowned = -1;
                this.PostEvent(EventID.RELOAD_NOTY_PIGGY);
            }     
        }
    }

    public void Init()
    {
        StatePiggy statePiggy = Singleton<PiggyController>.Instance.GetStatePiggy();

        if (statePiggy == StatePiggy.PiggyCollectPercent)
        {
            view.Show();
        }
    }
}
