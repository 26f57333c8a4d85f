/*
 * Runs the daily watch-video panel. Each finished rewarded video grants level-scaled rewards and
 * counts toward a daily limit, and reaching that limit opens a chest. Its data comes from
 * UISceneMenuController's watchVideoDailyManager, and countdown and availability changes arrive
 * through EventMainMenuManager delegates. InitState refreshes the whole view from the player data.
 * After a video, OnWatchVideoDone grants the values computed in SetUpReward, and CheckOpenChest
 * opens and grants the chest after a delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class WatchVideoDailyController : AbsExtraScreenController
{
    private WatchVideoDailyView watchVideoDailyView;
    private DataVideoReward data;
    private int numberElement;
    private int[] valueRewards;

    public override void InitConstant()
    {
        base.InitConstant();
        watchVideoDailyView = GetComponent<WatchVideoDailyView>();
        data = UISceneMenuController.instance.watchVideoDailyManager.GetData;
        // The number of reward slots is fixed here, so SetUpReward assumes data.reward keeps this
        // count.
        numberElement = data.reward.Count;
        watchVideoDailyView.InitConstant(numberElement, this);
        EventMainMenuManager.instance.delegateOnDailyRewardTimeChange += ShowCountDown;
        EventMainMenuManager.instance.delegateOnStateAvailableDailyRewardChange += OnCounterDone;
        watchVideoDailyView.SetStateBoxAnim(UISceneMenuController.instance.watchVideoDailyManager.IsChestOpenned);
        InitState();
    }

    public void OnDestroy()
    {
        EventMainMenuManager.instance.delegateOnDailyRewardTimeChange -= ShowCountDown;
        EventMainMenuManager.instance.delegateOnStateAvailableDailyRewardChange -= OnCounterDone;
    }

    public override void InitState()
    {
        base.InitState();
        data = UISceneMenuController.instance.watchVideoDailyManager.GetData;
        SetupTimeWatch();
        // Progress bar fraction, for example 2 watches out of a limit of 5 gives 0.4.
        watchVideoDailyView.SetStateComplete(dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday / (float)DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY);
        watchVideoDailyView.SetStateWatchVideo(UISceneMenuController.instance.watchVideoDailyManager.GetStateAllowShow);
        watchVideoDailyView.SetStateRewardShow(UISceneMenuController.instance.watchVideoDailyManager.IsChestOpenned);
        SetUpReward();
        CheckOpenChest();
    }

    /// <summary>
    /// Runs when the manager's availability changes. It refreshes rewards, the watch button and the
    /// reward display, but not the count or the progress bar.
    /// </summary>
    private void OnCounterDone()
    {
        SetUpReward();
        watchVideoDailyView.SetStateWatchVideo(UISceneMenuController.instance.watchVideoDailyManager.GetStateAllowShow);
        watchVideoDailyView.SetStateRewardShow(UISceneMenuController.instance.watchVideoDailyManager.IsChestOpenned);
    }

    /// <summary>
    /// valueRewards is filled in the enumeration order of data.reward. OnWatchVideoDone enumerates
    /// it again and pairs entries by position, so the two orders must match.
    /// </summary>
    private void SetUpReward()
    {
        int level = dataController.UserProfile.dataPlayer.level;
        valueRewards = new int[numberElement];
        int index = 0;
        foreach (KeyValuePair<TypeGift, int> item in data.reward)
        {
            // The scaled value is truncated, for example 10 × 1.25 = 12.5 becomes 12.
            valueRewards[index] = (int)(item.Value * data.GetFactorReward(item.Key, level));
            watchVideoDailyView.SetIcon(index, dataController.dataResource.listIconReward[(int)item.Key]);
            watchVideoDailyView.SetValue(index, valueRewards[index]);
            index++;
        }
        // While a video may be shown, the ad text is used. Otherwise the localized chest text gets
        // the number of watches left.
        watchVideoDailyView.SetDecription(UISceneMenuController.instance.watchVideoDailyManager.GetStateAllowShow ? data.adDescription :
            string.Format(Localization.Get(KeyLocalizationConfig.video_reward_watch_box_chest.ToString()), DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY - dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday));

        WatchBoxData boxData = dataController.dataInput.listWatchBoxData[dataController.UserProfile.dataPlayer.currentIndexDataWatchBox];
        string strFormat = "{0}-{1}";
        Sprite icon;
        WatchBoxReward rewardBox;
        for (int i = 0; i < boxData.listReward.Length; i++)
        {
            rewardBox = boxData.listReward[i];
            icon = dataController.dataResource.listIconReward[(int)rewardBox.TypeReward];
            // The chest shows a "min-max" range such as "5-10", while SetOpenChest grants each
            // reward's Quantity field.
            watchVideoDailyView.SetRewardElementBox(i, icon, string.Format(strFormat, rewardBox.quantityMin, rewardBox.quantityMax));
        }
    }

    private void SetupTimeWatch()
    {
        string timeWatch = string.Format("{0}/{1}", dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday, DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY);
        watchVideoDailyView.SetTimeWatch(timeWatch);
    }

    /// <summary>
    /// If no ad is ready, a confirm popup is shown and nothing else happens.
    /// </summary>
    public void OnClickWatchVideo()
    {
        if (!Singleton<RocketRewardAds>.Instance.IsReady())
        {
            dataController.popUpManager.ShowComfirm(Localization.Get(KeyLocalizationConfig.video_no_video_to_show.ToString()), null);
            return;
        }
        Singleton<RocketRewardAds>.Instance.Show(null, OnVideoRewardClose, VideoReason.BOOST);
        Analystics.LogShowVideoRewardAds(AdsType.watch_ads_daily);
    }

    private void ShowCountDown(System.TimeSpan spaner)
    {
        string timeStr = string.Format("{0:00}:{1:00}:{2:00}", (int)spaner.TotalHours, spaner.Minutes, spaner.Seconds);
        watchVideoDailyView.SetTimeCounter(timeStr);
    }

    /// <summary>
    /// Only Finished grants rewards. Failed and Skipped are logged and go to OnWatchVideoFail.
    /// </summary>
    private void OnVideoRewardClose(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Analystics.LogFailledVideoRewardAds(AdsType.watch_box);
                OnWatchVideoFail();
                break;
            case ShowResult.Finished:
                OnWatchVideoDone();
                Analystics.LogFinishedVideoRewardAds(AdsType.watch_box);
                break;
            case ShowResult.Skipped:
                Analystics.LogSkippedVideoRewardAds(AdsType.watch_box);
                OnWatchVideoFail();
                break;
        }
    }

    /// <summary>
    /// It grants the values computed in SetUpReward, not newly scaled ones, and flies each icon
    /// from its slot to that currency's target. It then adds one watch and tells the manager.
    /// </summary>
    private void OnWatchVideoDone()
    {
        int index = 0;
        foreach (KeyValuePair<TypeGift, int> reward in data.reward)
        {
            dataController.UserProfile.UpdateReward(reward.Key, valueRewards[index]);
            dataController.SpawnCurrency(dataController.dataResource.listIconReward[(int)reward.Key],
                dataController.dataResource.listFxIconReward[(int)reward.Key], watchVideoDailyView.GetTransform(index).position, EventGlobalManager.Instance.OnGetRewardTransform(reward.Key).position, 3);
            index++;
        }
        dataController.UserProfile.UpdateTimeWatchVideoDailyToday(1);
        watchVideoDailyView.ShowHeartFx();
        UISceneMenuController.instance.watchVideoDailyManager.OnWatchVideoRewardDone();
        watchVideoDailyView.SetStateWatchVideo(false);
        watchVideoDailyView.SetStateComplete(dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday / (float)DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY);
        SetupTimeWatch();
        CheckOpenChest();
    }

    /// <summary>
    /// At or past the daily limit, the open animation plays and the grant waits 1.6 s.
    /// </summary>
    private void CheckOpenChest()
    {
        if (dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday >= DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY)
        {
            watchVideoDailyView.OpenChestAnim();
            Invoke("SetOpenChest", 1.6f);
        }
    }

    /// <summary>
    /// It marks the chest opened and grants each box reward. It then resets the daily watch count
    /// and calls InitState to refresh the panel.
    /// </summary>
    private void SetOpenChest()
    {
        FunctionHelper.ShowDebug("open chest");
        UISceneMenuController.instance.watchVideoDailyManager.SetOpennedChest();
        WatchBoxData boxData = dataController.dataInput.listWatchBoxData[dataController.UserProfile.dataPlayer.currentIndexDataWatchBox];
        WatchBoxReward rewardBox;
        Sprite icon;
        for (int i = 0; i < boxData.listReward.Length; i++)
        {
            rewardBox = boxData.listReward[i];
            dataController.UserProfile.UpdateReward(rewardBox.TypeReward, rewardBox.Quantity);
            icon = dataController.dataResource.listIconReward[(int)rewardBox.TypeReward];
            dataController.SpawnCurrency(icon, dataController.dataResource.listFxIconReward[(int)rewardBox.TypeReward],  watchVideoDailyView.GetPositionOpenChestReward().position,EventGlobalManager.Instance.OnGetRewardTransform(rewardBox.TypeReward).position, 3);
        }
        dataController.UserProfile.ResetTimeWatchVideoDaily();
        InitState();
    }

    private void OnWatchVideoFail()
    {

    }
}
