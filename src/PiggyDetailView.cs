/*
 * Renders the piggy detail screen for PiggyDetailController. It shows the Spine pig with a skin
 * and effect per level, the lock or unlocked panels, the percent bar, a countdown text, and one
 * button that either claims or opens upgrade panel 19. The controller calls Init first and then
 * the Set* methods, and the order of those calls decides which pig animation wins. The countdown
 * lives in timeLeftCoolDown and isShowCoolDown and is run by Update with unscaled time.
 * ClaimReward calls back into the controller's ReLoadUI, then plays its own reward animation and
 * bar-drain tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

public class PiggyDetailView : MonoBehaviour
{
    public SkeletonGraphic skeletonAnimation_Pig;
    [SerializeField] private Transform fxHeartTransf;
    /// <summary>
    /// Indexed by piggy level; the entry matching the current level supplies the skin name applied
    /// to the pig in Init.
    /// </summary>
    public NameSkinPiggy[] skinsPig;

    [Header("Animation"), SpineAnimation]
    public string cheerAnim;
    [SpineAnimation]
    public string idleAnim;
    [SpineAnimation]
    public string rewardAnim;
    [SpineAnimation]
    public string sleepAnim;
    /// <summary>
    /// Length in seconds of rewardAnim, read once in Start; ClaimReward waits this long before
    /// returning the pig to the sleep loop.
    /// </summary>
    private float timeAnimReward;

    [Header("Panel")]
    public GameObject[] PanelUnlocked;
    public GameObject[] PanelLock;

    [Header("UI")]
    public Text levelUnlock_Txt;
    public RectTransform recTransValuePerecnt;
    public Image percentCircle;
    public Text timeCoolDown_Txt;
    public Button btnUpgrade;
    public Text btnUpgrade_Txt;
    public Text valueReward_Txt;

    /// <summary>
    /// While true, Update ticks timeLeftCoolDown down each frame and redraws the countdown text.
    /// </summary>
    private bool isShowCoolDown;
    private float timeLeftCoolDown;

    [Header("Color")]
    public Image colorCoolDown;
    public Sprite sptClaim;
    public Sprite sptUpgrade;
    public Sprite sptDisable;

    public Transform posReward;

    private PiggyDetailController controller;
    private BackObj backObj;

    [Header("FX")]
    public GameObject[] fxPig_Lv;

    #region Unity_Method
    private void Awake()
    {
        backObj = GetComponent<BackObj>();
    }
    private void Start()
    {
        timeAnimReward = skeletonAnimation_Pig.Skeleton.Data.FindAnimation(rewardAnim).Duration;
    }
    public void Init(PiggyDetailController controller)
    {
        // Stops any countdown left from a previous state; SetTimeCoolDown restarts it if the new
        // state is a cooldown.
        isShowCoolDown = false;
        this.controller = controller;

        int currentLevelActive = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        // The skin is set as the initial skin, the graphic is rebuilt, and the skin is then set
        // again on the live skeleton so the new level's look shows at once.
        skeletonAnimation_Pig.initialSkinName = skinsPig[currentLevelActive].skinName;
        skeletonAnimation_Pig.Initialize(true);
        skeletonAnimation_Pig.Skeleton.SetSkin(skinsPig[currentLevelActive].skinName);

        ActiveEffectPig(currentLevelActive);
    }
    public void SpawnFxHeart()
    {
        DataController.instance.SpawnerHeartFx(fxHeartTransf.position);
    }
    #endregion
    #region Display
    private void ActiveEffectPig(int levelPig)
    {
        // Only the effect whose index equals the level is switched on; a level beyond the array
        // leaves all of them off.
        for (int i = 0; i < fxPig_Lv.Length; i++)
        {
            if (i == levelPig)
                fxPig_Lv[i].SetActive(true);
            else
                fxPig_Lv[i].SetActive(false);
        }
    }
    public void SetValueReward(float valueReward)
    {
        valueReward_Txt.text = valueReward.ToString();
    }
    public void ActivePanelUnLock(bool isActive)
    {
        for (int i = 0; i < PanelUnlocked.Length; i++)
        {
            PanelUnlocked[i].SetActive(isActive);
        }
        for (int i = 0; i < PanelLock.Length; i++)
        {
            PanelLock[i].SetActive(!isActive);
        }
        if (!isActive)
        {
            // The lock text fills the localised format with the unlock level of dataPiggy entry 0.
            levelUnlock_Txt.text = string.Format(Localization.Get(KeyLocalizationConfig.piggy_btn_level_unlock.ToString()), PiggyController.Instance.dataPiggy[0].levelUnlock);
        }
    }
    public void SetTimeCoolDown(float timeLeft, bool isCoolDown, bool isPlayAnim = true)
    {
        if (isCoolDown)
        {
            timeLeftCoolDown = timeLeft;
            // The extra second offsets the cast to long in Update: 10800 becomes 10801, so the
            // first frames show 10800 rather than 10799.
            timeLeftCoolDown += 1;
            isShowCoolDown = true;
            colorCoolDown.gameObject.SetActive(true);
            colorCoolDown.color = new Color(93 / 255.0f, 229 / 255.0f, 214 / 255.0f, 1);
            if (isPlayAnim)
            {
                skeletonAnimation_Pig.AnimationState.ClearTrack(0);
                skeletonAnimation_Pig.AnimationState.SetAnimation(0, sleepAnim, true);
            }
        }
        else
        {
            isShowCoolDown = false;
            // Outside a cooldown the text is zeroed and the countdown stopped; the animation
            // chosen depends on whether the piggy reports full percent.
            timeCoolDown_Txt.text = "00:00:00";
            colorCoolDown.gameObject.SetActive(false);
            if (isPlayAnim)
            {
                if (PiggyController.Instance.IsPiggyFullPercent)
                {
                    skeletonAnimation_Pig.AnimationState.ClearTrack(0);
                    skeletonAnimation_Pig.AnimationState.SetAnimation(0, cheerAnim, true);
                }
                else
                {
                    skeletonAnimation_Pig.AnimationState.ClearTrack(0);
                    skeletonAnimation_Pig.AnimationState.SetAnimation(0, idleAnim, true);
                }
            }

        }
    }
    public void SetValuePercent(float percent)
    {
        // Bar height is percent times 2.6, so 50 gives 130; at 100 or more the height is set to
        // 270 and the full circle is shown.
        if (percent >= 100.0f)
        {
            percentCircle.gameObject.SetActive(true);
            recTransValuePerecnt.sizeDelta = new Vector2(recTransValuePerecnt.sizeDelta.x, 270);
        }
        else
        {
            percentCircle.gameObject.SetActive(false);
            recTransValuePerecnt.sizeDelta = new Vector2(recTransValuePerecnt.sizeDelta.x, percent * 2.6f);
        }
    }
    public void SetBtnUpgrade(float currentPercent, bool isPlayAnim = true)
    {
        btnUpgrade.interactable = true;
        // Listeners are cleared on every call so repeated refreshes never stack click handlers.
        btnUpgrade.onClick.RemoveAllListeners();
        if (currentPercent >= 100.0f)
        {
            btnUpgrade_Txt.text = Localization.Get(KeyLocalizationConfig.job_lb_claim.ToString());
            btnUpgrade.onClick.AddListener(ClaimReward);
            btnUpgrade.GetComponent<Image>().sprite = sptClaim;
            percentCircle.fillAmount = 1;
        }
        else
        {
            int currentLevelActive = DataController.instance.PiggyProfile.CurrentlevelPiggy;
            // Below 100 percent at the last dataPiggy level there is no higher level to buy, so
            // the button is shown disabled with the disable sprite.
            if (currentLevelActive >= PiggyController.Instance.dataPiggy.Count - 1)
            {
                btnUpgrade_Txt.text = Localization.Get(KeyLocalizationConfig.job_lb_claim.ToString());
                btnUpgrade.GetComponent<Image>().sprite = sptDisable;
                btnUpgrade.interactable = false;
            }
            else
            {
                btnUpgrade_Txt.text = Localization.Get(KeyLocalizationConfig.piggy_lb_upgrade.ToString());
                btnUpgrade.GetComponent<Image>().sprite = sptUpgrade;
                btnUpgrade.onClick.AddListener(OpenCanvasUpgradePiggy);
            }
        }
    }
    #endregion
    #region Event
    public void OpenCanvasUpgradePiggy()
    {
        AudioAssistant.Shot("UI_setting_profile");
        // Hides this screen through BackObj before asking the menu manager to open panel 19.
        backObj.DoOff();
        EventMainMenuManager.instance.OnClickOpenExtraPanel(19, false);
    }
    private void ClaimReward()
    {
        PiggyController.Instance.ClaimReward();
        //Reward Root
        int indexGift = (int)TypeGift.DIAMOND;
        Sprite sptIconReward = DataController.instance.dataResource.listIconReward[indexGift];
        GameObject fxBox = DataController.instance.dataResource.listFxIconReward[indexGift];
        int numberBox = 2;
        // Flies two diamond icons from posReward to the diamond target transform reported by
        // EventGlobalManager.
        DataController.instance.SpawnCurrency(sptIconReward, fxBox, posReward.position, EventGlobalManager.Instance.OnGetRewardTransform(TypeGift.DIAMOND).position, numberBox);
        // The controller refresh runs without animations, leaving the percent bar at its old
        // height for the tweens below to drain.
        controller.ReLoadUI();
        // fx
        SpawnFxHeart();
        skeletonAnimation_Pig.AnimationState.ClearTrack(0);
        skeletonAnimation_Pig.AnimationState.SetAnimation(0, rewardAnim, false);
        // After the reward animation's duration, the pig goes back to the looping sleep animation.
        Helper.StartActionNotUseCorutines(() =>
        {
            skeletonAnimation_Pig.AnimationState.ClearTrack(0);
            skeletonAnimation_Pig.AnimationState.SetAnimation(0, sleepAnim, true);
        }, timeAnimReward);
        float fillValue = 1;
        // First the circle fill runs from 1 to 0 over 0.15 s, and only on completion does the bar
        // height run from 270 to 0 over 0.5 s.
        DOTween.To(() => fillValue, x => fillValue = x, 0, 0.15f).OnUpdate(() =>
        {
            percentCircle.fillAmount = fillValue;
        }).OnComplete(() =>
        {
            float sizeY = 270;
            DOTween.To(() => sizeY, x => sizeY = x, 0, 0.5f).OnUpdate(() =>
            {
                recTransValuePerecnt.sizeDelta = new Vector2(recTransValuePerecnt.sizeDelta.x, sizeY);
            });
        });
    }
    #endregion
    private void Update()
    {
        if (isShowCoolDown)
        {
            // Unscaled time keeps the countdown running when Time.timeScale is changed.
            timeLeftCoolDown -= Time.unscaledDeltaTime;

            // The remaining time is truncated to whole seconds for display.
            timeCoolDown_Txt.text = TimeManager.ShowTime((long)timeLeftCoolDown);
            if (timeLeftCoolDown <= 0)
            {
                isShowCoolDown = false;
                // When the count reaches zero it stops; the profile flag is reset only while this
                // object itself is active.
                if (gameObject.activeSelf)
                    DataController.instance.PiggyProfile.PiggyHasCoolDowned = -1;
            }
        }
    }
}
