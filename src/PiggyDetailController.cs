/*
 * Drives the piggy detail screen. It reads the piggy profile from DataController, normalises the
 * cooldown flag and posts PIGGY_DISABLE_NOTIFY. It then has PiggyDetailView apply the current
 * level's skin and gem value, and picks a lock, cooldown or collect layout from PiggyController's
 * state. InitState runs from InitConstant and again whenever PIGGY_COOL_DOWN_DONE arrives while
 * the object is active in the hierarchy. ReLoadUI is the lighter refresh the view calls after a
 * claim: it also spawns the heart effect when the feature flag is 1, has no lock branch, and
 * passes false so the pig animation and percent bar are left to the claim animation.
 */
using System;
using UnityEngine;

public class PiggyDetailController : AbsExtraScreenController
{
    private PiggyDetailView view;
    /// <summary>
    /// Holds the exact lambda registered in Awake so OnDestroy can remove that same delegate
    /// instance; a freshly written lambda would not match it.
    /// </summary>
    private Action<object> onCoolDownDone;
    //Event handle
    public void Awake()
    {
        EventDispatcherExtension.RegisterListener(this, EventID.PIGGY_COOL_DOWN_DONE, onCoolDownDone = (sender) => { ReLoad(); });
    }
    public void OnDestroy()
    {
        EventDispatcherExtension.RemoveListener(this, EventID.PIGGY_COOL_DOWN_DONE, onCoolDownDone);
    }
    public void ReLoad()
    {
        // Skips the refresh while the screen is hidden, so an inactive screen does not rebuild its
        // view or post the notify event.
        if (gameObject.activeInHierarchy)
        {
            InitState();
            EventDispatcherExtension.PostEvent(this, EventID.PIGGY_DISABLE_NOTIFY);
        }
    }
    public override void InitConstant()
    {
        base.InitConstant();
        // view must be assigned before InitState, which calls into it straight away.
        view = GetComponent<PiggyDetailView>();
        InitState();
    }
    public override void InitState()
    {
        if (DataController.instance.PiggyProfile.PiggyFeatureUnLock == 1)//piggy open
        {
            PiggyController.Instance.OnPiggyUnLocked();
        }
        // Outside a running cooldown, a stored PiggyHasCoolDowned value of 1 is reset to -1; any
        // other value is left as it is.
        if (PiggyController.Instance.StatePiggy != StatePiggy.PiggyCoolDowning)
        {
            if (DataController.instance.PiggyProfile.PiggyHasCoolDowned == 1)
            {
                DataController.instance.PiggyProfile.PiggyHasCoolDowned = -1;
            }
        }

        EventDispatcherExtension.PostEvent(this, EventID.PIGGY_DISABLE_NOTIFY);
        view.Init(this);

        // The level is used as an index into dataPiggy, so it has to lie within that list's range.
        int currentLevelActive = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        view.SetValueReward(PiggyController.Instance.dataPiggy[currentLevelActive].gemValue);
        // Any state other than these three falls through with no layout change.
        switch (PiggyController.Instance.GetStatePiggy())
        {
            case StatePiggy.PiggyLock:
                PiggyLockHandle();
                break;
            case StatePiggy.PiggyCoolDowning:
                PiggyCoolDowningHandle();
                break;
            case StatePiggy.PiggyCollectPercent:
                PiggyCollectPercentHandle();
                break;
        }
    }
    public void ReLoadUI()
    {
        if (DataController.instance.PiggyProfile.PiggyFeatureUnLock == 1)//piggy open
        {
            PiggyController.Instance.OnPiggyUnLocked();
            view.SpawnFxHeart();
        }
        if (PiggyController.Instance.StatePiggy != StatePiggy.PiggyCoolDowning)
        {
            if (DataController.instance.PiggyProfile.PiggyHasCoolDowned == 1)
            {
                DataController.instance.PiggyProfile.PiggyHasCoolDowned = -1;
            }
        }

        EventDispatcherExtension.PostEvent(this, EventID.PIGGY_DISABLE_NOTIFY);
        view.Init(this);

        int currentLevelActive = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        view.SetValueReward(PiggyController.Instance.dataPiggy[currentLevelActive].gemValue);
        // There is no PiggyLock case here, and both handlers get false, so they skip the pig
        // animation and SetValuePercent; ClaimReward then drains the bar with its own tween.
        switch (PiggyController.Instance.GetStatePiggy())
        {
            case StatePiggy.PiggyCoolDowning:
                PiggyCoolDowningHandle(false);
                break;
            case StatePiggy.PiggyCollectPercent:
                PiggyCollectPercentHandle(false);
                break;
        }
    }

    private void PiggyLockHandle()
    {
        //active right panel
        view.ActivePanelUnLock(false);

        //update panel button level 
        view.SetTimeCoolDown(0, false, true);
        view.SetBtnUpgrade(0);

        //update current level
        view.SetValuePercent(0);
        // Runs after SetTimeCoolDown, which has just set the idle or cheer loop, so the sleep loop
        // set here is the one that stays.
        view.skeletonAnimation_Pig.AnimationState.SetAnimation(0, view.sleepAnim, true);
    }
    private void PiggyCoolDowningHandle(bool isPlayAnim = true)
    {
        //active right panel
        view.ActivePanelUnLock(true);

        int currentLevelActive = DataController.instance.PiggyProfile.CurrentlevelPiggy;

        //update panel button level 
        string timeStartCoolDown = DataController.instance.PiggyProfile.TimeStartCoolDown;
        // DateTime.Parse throws if the stored start time is not a parseable date string.
        DateTime timeOld = DateTime.Parse(timeStartCoolDown);
        DateTime timeCurrent = Singleton<TimeServer>.Instance.CurrentTime;
        // cooldown is in hours, so multiplying by 3600 gives seconds: a cooldown of 4 gives 14400,
        // and if timePassed comes back as 3600 the view counts down from 10800.
        float maxTimeCoolDown = PiggyController.Instance.dataPiggy[currentLevelActive].cooldown * 3600;
        float timePassed = TimeManager.CaculateTime(timeOld, timeCurrent);
        //update current level
        if (isPlayAnim)
        {
            view.SetValuePercent(DataController.instance.PiggyProfile.CurrentPercentToReward);
        }
        view.SetTimeCoolDown(maxTimeCoolDown - timePassed, true, isPlayAnim);
        view.SetBtnUpgrade(0, isPlayAnim);
    }
    private void PiggyCollectPercentHandle(bool isPlayAnim = true)
    {
        //active right panel
        view.ActivePanelUnLock(true);
        //update current level
        if (isPlayAnim)
        {
            view.SetValuePercent(DataController.instance.PiggyProfile.CurrentPercentToReward);
        }
        view.SetTimeCoolDown(0, false, isPlayAnim);
        // Passing the real percent lets SetBtnUpgrade switch to the claim button once it reaches
        // 100.
        view.SetBtnUpgrade(DataController.instance.PiggyProfile.CurrentPercentToReward, isPlayAnim);
    }
}
