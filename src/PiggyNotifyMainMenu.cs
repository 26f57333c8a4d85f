/*
 * Drives the main-menu piggy button: a sleeping or awake Spine loop, a locked-level text, and
 * badge objects for a full piggy and other notices. Awake subscribes six event handlers held in
 * fields, so OnDestroy can remove the same delegates. Start locks or unlocks the button by player
 * level, then Load sets the badges from PiggyController and the piggy profile. RELOAD_NOTY_PIGGY
 * clears both badges and reruns Load, and language changes rebuild the locked text through
 * OnLocalize.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class PiggyNotifyMainMenu : LocalizeBehaviour
{
    [SerializeField] SkeletonGraphic iconPiggy;
    [SpineAnimation]
    public string sleepingAnim;
    [SpineAnimation]
    public string awakingAnim;

    public GameObject notifyFullPercent;
    public GameObject notifyOther;
    public Text txtUnlock;

    private bool isActive;
    /// <summary>
    /// Kept so that RemoveListener receives the same delegate instances that were registered.
    /// </summary>
    private System.Action<object> onCoolDownDone, onClaimed, onUnlocked, onFullPercent, onDisableNotify, onReloadNoti;

    private void Awake()
    {
        this.RegisterListener(EventID.PIGGY_COOL_DOWN_DONE, onCoolDownDone = (sender) =>
        {
            ActiveNotiOther(true);
        });

        this.RegisterListener(EventID.PIGGY_CLAIMED, onClaimed = (sender) =>
        {
            ActiveNotiFullPercent(false);
            iconPiggy.AnimationState.SetAnimation(0, sleepingAnim, true);
        });

        this.RegisterListener(EventID.PIGGY_UNLOCKED, onUnlocked = (sender) =>
        {
            ActiveButtonPiggy(true);
            ActiveNotiOther(true);
        });

        this.RegisterListener(EventID.PIGGY_FULLPERCENT, onFullPercent = (sender) =>
        {
            ActiveNotiFullPercent(true);
        });

        this.RegisterListener(EventID.PIGGY_DISABLE_NOTIFY, onDisableNotify = (sender) =>
        {
            ActiveNotiOther(false);
        });

        this.RegisterListener(EventID.RELOAD_NOTY_PIGGY, onReloadNoti = (sender) =>
        {
            ReLoadNoti();
        });
    }

    public void ActiveButtonPiggy(bool isActive)
    {
        // Remembered so OnLocalize knows whether the locked text is showing.
        this.isActive = isActive;
        if (!isActive)
        {
            // Formats the localized template with the first piggy level's unlock level.
            txtUnlock.text = string.Format(Localization.Get(KeyLocalizationConfig.piggy_lb_level_unlock.ToString()), Singleton<PiggyController>.Instance.dataPiggy[0].levelUnlock);

        }
        // The piggy sleeps while locked or cooling down. Otherwise the locked text is hidden and
        // the awake loop plays.
        if (isActive == false || (isActive && Singleton<PiggyController>.Instance.GetStatePiggy() == StatePiggy.PiggyCoolDowning))
        {
            iconPiggy.AnimationState.SetAnimation(0, sleepingAnim, true);
        }
        else
        {
            txtUnlock.gameObject.SetActive(false);
            iconPiggy.AnimationState.SetAnimation(0, awakingAnim, true);
        }
    }

    private void Start()
    {
        int currentLevel = DataController.instance.UserProfile.dataPlayer.level;
        // Players below the first piggy level's unlock level see the locked button.
        if (currentLevel < Singleton<PiggyController>.Instance.dataPiggy[0].levelUnlock)
        {
            ActiveButtonPiggy(false);
        }
        else
        {
            ActiveButtonPiggy(true);
        }
        Load();
    }

    public void Load()
    {
        // Load only switches badges on. ReLoadNoti switches both off first so that stale badges
        // clear.
        if (Singleton<PiggyController>.Instance.IsPiggyFullPercent)
        {
            ActiveNotiFullPercent(true);
        }

        // PiggyFeatureUnLock or PiggyHasCoolDowned equal to 1 each request the other notice.
        if (DataController.instance.PiggyProfile.PiggyFeatureUnLock == 1)
        {
            ActiveNotiOther(true);
        }

        if (DataController.instance.PiggyProfile.PiggyHasCoolDowned == 1)
        {
            ActiveNotiOther(true);
        }
    }

    public void ReLoadNoti()
    {
        ActiveNotiOther(false);
        ActiveNotiFullPercent(false);
        Load();
    } 

    private void OnDestroy()
    {
        this.RemoveListener(EventID.PIGGY_COOL_DOWN_DONE, onCoolDownDone);
        this.RemoveListener(EventID.PIGGY_CLAIMED, onClaimed);
        this.RemoveListener(EventID.PIGGY_UNLOCKED, onUnlocked);
        this.RemoveListener(EventID.PIGGY_FULLPERCENT, onFullPercent);
        this.RemoveListener(EventID.PIGGY_DISABLE_NOTIFY, onDisableNotify);
        this.RemoveListener(EventID.RELOAD_NOTY_PIGGY, onReloadNoti);
    }

    public void ActiveNotiFullPercent(bool isActive)
    {
        int currentLevel = DataController.instance.UserProfile.dataPlayer.level;
        // Below the unlock level the full-percent badge is left as it is, whatever isActive is.
        if (currentLevel < Singleton<PiggyController>.Instance.dataPiggy[0].levelUnlock)
        {
            return;
        }

        // The badge object may be unassigned, so it is checked before use.
        if (notifyFullPercent != null)
        {
            notifyFullPercent.SetActive(isActive);
        }
    }

    public void ActiveNotiOther(bool isActive)
    {
    }


    public override void OnLocalize()
    {
        // Only the locked state shows text built from a localized template, so only that text is
        // rebuilt.
        if (!isActive)
        {
            txtUnlock.text = string.Format(Localization.Get(KeyLocalizationConfig.piggy_lb_level_unlock.ToString()), Singleton<PiggyController>.Instance.dataPiggy[0].levelUnlock);
        }
    }
}
