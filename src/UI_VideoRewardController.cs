/*
 * Base controller for a rewarded-video offer panel. InitConstant wires the back and watch buttons,
 * loads the offer's DataVideoReward for adType, sizes the view and computes reward values through
 * SetUpReward. It then runs InitState, which counts the showing, logs it and plays the subclass's
 * sound. Watching goes through RocketRewardAds, and HandleShowResult counts and logs the result. A
 * Finished result grants the rewards with flying icons; any other result hides the panel.
 * Subclasses override SoundNPC, SetUpReward and DelayToShowPresent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RewardAds;
public class UI_VideoRewardController : AbsExtraScreenController
{
    public AdsType adType;

    protected DataVideoReward data;

    [SerializeField]
    protected BackObj backObject;

    [SerializeField]
    protected Button btn_WatchAds;

    [SerializeField]
    protected Sprite spriteCantWatch;

    protected UI_VideoRewardView videoRewardView;

    protected int numberElement;

    protected int[] valueRewards;
    public override void InitConstant()
    {
        base.InitConstant();
        videoRewardView = GetComponent<UI_VideoRewardView>();
        backObject.delegateOnThisPopUpHide += OnCloseVideoRewardPanel;
        btn_WatchAds.onClick.AddListener(OnWatchVideoReward);
        InitData();
        SetUpReward();
        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        // Each InitState counts as one showing of the offer and calls ResetTimePlayAds on the
        // profile.
        data.CountShowPopUp++;
        Analystics.LogShowVideoRewardAds(adType);
        dataController.UserProfile.ResetTimePlayAds();
        SoundNPC();
    }

    protected virtual void InitData()
    {
        // Maps adType to its slot in listDataReward. dataController must already be set here,
        // because it is only reassigned on the next line.
        IndexCommon indexCommon = DataConfig.HASH_ADS_TYPE_TO_INDEX[adType];
        data = dataController.dataInput.listDataReward[(int)indexCommon];
        dataController = DataController.instance;
        // The view gets one slot per entry in the offer's reward dictionary.
        numberElement = data.reward.Count;
        videoRewardView.InitConstant(numberElement, this);
    }

    public virtual void SoundNPC()
    { }

    ///shared to check Is that adType can show at this time
    public virtual bool CanShow()
    {
        // The offer shows only if all of these hold: an ad is loaded, the offer's own data allows
        // it, a result exists, and no other showable offer has a lower priority number. Lower
        // numbers win.
        if (!RocketRewardAds.Instance.IsReady()
            || !data.CanShow()
            || !ResultCollection.Instance.isHasResult)
            return false;

        var listDataReward = dataController.dataInput.listDataReward;

        for (int i = 0; i < listDataReward.Count; i++)
        {
            if (listDataReward[i].priority < data.priority && listDataReward[i].CanShow())
                return false;
        }
        return true;
    }

    public virtual void SetUpReward()
    {
        int level = dataController.UserProfile.dataPlayer.level;
        valueRewards = new int[numberElement];
        int i = 0;
        foreach (var item in data.reward)
        {
            // Each value is the base amount times a factor for the reward type and player level,
            // truncated; for example, 100 with a factor of 1.25 gives 125. The values are stored
            // in enumeration order, and OnResultFinish reuses that order to match rewards to
            // slots.
            valueRewards[i] = (int)(item.Value * data.GetFactorReward(item.Key, level));
            videoRewardView.SetIcon(i, dataController.dataResource.listIconReward[(int)item.Key]);
            videoRewardView.SetValue(i, valueRewards[i]);
            i++;
        }
        videoRewardView.SetDecription(data.adDescription);
    }

    /// <summary>
    /// Closing without watching raises the offer's priority number, which makes it lose to other
    /// offers in CanShow and in ties when choosing what to show. It then reports Skipped to
    /// listeners.
    /// </summary>
    public virtual void OnCloseVideoRewardPanel()
    {
        AudioAssistant.Shot("UI_setting_profile");
        data.priority++;
        Analystics.LogCloseVideoRewardAds(adType);

        if (EventGlobalManager.Instance.OnCompletedShowVideoReward != null)
        {
            EventGlobalManager.Instance.OnCompletedShowVideoReward(adType, ShowResult.Skipped);
        }
    }

    public virtual void OnWatchVideoReward()
    {
        AudioAssistant.Shot("UI_setting_profile");
        // Does nothing if no ad is ready.
        if (RocketRewardAds.Instance.IsReady())
        {
            RocketRewardAds.Instance.Show(HandleAdsOpen, HandleShowResult, VideoReason.GET_REWARD);
        }
    }
    public virtual void HandleAdsOpen()
    { }

    public virtual void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Analystics.LogFinishedVideoRewardAds(adType);
                data.CountFinishPopUp++;
                OnResultFinish();
                break;

            case ShowResult.Skipped:
                Analystics.LogSkippedVideoRewardAds(adType);
                data.CountClosePopUp++;
                OnResultSkip();
                break;

            // Failed is logged and hides the panel like Skipped, but it does not add to the close
            // count.
            case ShowResult.Failed:
                Analystics.LogFailledVideoRewardAds(adType);
                OnResultSkip();
                break;

            default:
                break;
        }
    }

    public virtual void OnResultFinish()
    {
        // Swaps in the can't-watch sprite and stops the button image from catching raycasts. It
        // then grants each reward and flies three icons from that reward's slot to its counter.
        btn_WatchAds.GetComponent<Image>().sprite = spriteCantWatch;
        btn_WatchAds.GetComponent<Image>().raycastTarget = false;
        int i =0;
        foreach (var item in data.reward)
        {
            dataController.UserProfile.UpdateReward(item.Key, valueRewards[i]);
            dataController.SpawnCurrency(
            dataController.dataResource.listIconReward[(int)item.Key],
            dataController.dataResource.listFxIconReward[(int)item.Key],
            videoRewardView.GetTransform(i).position,
            EventGlobalManager.Instance.OnGetRewardTransform(item.Key).position, 3);
            i++;
        }

        StartCoroutine(DelayToShowPresent());   
    }

    /// <summary>
    /// Reports Finished to listeners after a 1.5 second wait. The offer 2, 3 and 4 versions hide
    /// the panel instead.
    /// </summary>
    public virtual IEnumerator DelayToShowPresent()
    {
        yield return CoroutineUtil.WaitForRealSeconds(1.5f);
        EventGlobalManager.Instance.OnCompletedShowVideoReward(adType, ShowResult.Finished);
    }

    public virtual void OnResultSkip()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnResultFail()
    {
        gameObject.SetActive(false);
    }


}
