/*
 * Runs two timed rewards in the lobby: a rewarded video and a chest. Flags for video availability
 * and chest state persist through PlayerPrefManager, and two CounterRegen timers drive them.
 * Watching the video clears availability and restarts the video timer; when it fires, a new random
 * reward is picked and the video becomes available again. Opening the chest starts the chest
 * timer, whose completion picks a random watch box and clears the chest flag. Every state change
 * is reported through EventMainMenuManager.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WatchVideoRewardDailyManager : MonoBehaviour
{
    private const string KEY_WATCH_VIDEO_DAILY_COUNTER = "KEY_WATCH_VIDEO_DAILY_COUNTER";
    private const string KEY_COUNT_DOWN_OPEN_CHEST = "KEY_COUNT_DOWN_OPEN_CHEST";
    private const string KEY_IS_CHEST_OPENNED = "KEY_IS_CHEST_OPENNED";
    private const string KEY_GET_STATE_AVAIALBLE_VIDEO_DAILY = "KEY_GET_STATE_AVAIALBLE_VIDEO_DAILY";

    private CounterRegen counterObj;
    private CounterRegen counterNewChest;
    private DataController dataController;
    public bool IsChestOpenned
    {
        // Defaults to 0, so a fresh profile starts with the chest closed.
        get { return PlayerPrefManager.GetInt(KEY_IS_CHEST_OPENNED, 0) == 1; }
        set { PlayerPrefManager.SetInt(KEY_IS_CHEST_OPENNED, value ? 1 : 0); }
    }

    private bool IsAvailableWatchVideo
    {
        // Defaults to 1, so a fresh profile can watch a video straight away.
        get { return PlayerPrefManager.GetInt(KEY_GET_STATE_AVAIALBLE_VIDEO_DAILY, 1) == 1; }
        set { PlayerPrefManager.SetInt(KEY_GET_STATE_AVAIALBLE_VIDEO_DAILY, value ? 1 : 0); }
    }

    public void InitConstant()
    {
        // Must be set before GetDailyDataRandom, which reads the reward list through it.
        dataController = DataController.instance;
        GetDailyDataRandom();
        counterObj = CounterRegen.CreateACounter(KEY_WATCH_VIDEO_DAILY_COUNTER,
             new TimeSpan(0, DataConfig.MINUTES_WAIT_WATCH_VIDEO_REWARD, 0),
              SetVideoRewardAvailable);

        // Nếu là ch mở Tức thì start countdown
        if (IsChestOpenned)
        {
            // Recreated only when an opened chest was persisted, so its countdown continues after
            // a restart.
            counterNewChest = CounterRegen.CreateACounter(KEY_COUNT_DOWN_OPEN_CHEST,
                  new TimeSpan(DataConfig.TIME_COUTDOWN_CHEST_REWARD,0, 0),
                  OnCountDownChestDone);
        }
    }

    void OnCountDownChestDone(int amount, bool isInGame)
    {
        // random lại WatchBox khi done timerOpenChest
        int index = UnityEngine.Random.Range(0, dataController.dataInput.listWatchBoxData.Count);
        dataController.UserProfile.SetCurrentIndexDataWatchBox(index);
        IsChestOpenned = false;
        EventMainMenuManager.instance.OnDailyRewardStateChange();
    }

    public void UpdateEachSecond()
    {
        // Nothing to count while a video is ready and no chest is counting down; otherwise the
        // chest timer takes precedence over the video timer.
        if (IsAvailableWatchVideo && !IsChestOpenned)
        {
            return;
        }
        else
        {
            // ChestOpenNow - true: counter 20, false: counter 30m
            ShowCounter(IsChestOpenned ? counterNewChest.DeltaTimeSpan() : counterObj.DeltaTimeSpan());
        }
    }

    public bool GetStateAllowShow
    {
        get
        {
            // All three must hold: chest not counting, video available, and today's watch count
            // below the daily limit.
            return !IsChestOpenned
                   && IsAvailableWatchVideo
                   && dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday < DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY;
        }
    }

    /// <summary>
    /// Called từ panel Chest gọi
    /// </summary>
    public void SetOpennedChest()
    {
        IsChestOpenned = true;

        if (counterNewChest == null)
        {
            counterNewChest = CounterRegen.CreateACounter(KEY_COUNT_DOWN_OPEN_CHEST,
                  new TimeSpan(DataConfig.TIME_COUTDOWN_CHEST_REWARD ,0,0),
                  OnCountDownChestDone);
        }
        counterNewChest = CounterRegen.CreateACounter(KEY_COUNT_DOWN_OPEN_CHEST,
              new TimeSpan(DataConfig.TIME_COUTDOWN_CHEST_REWARD,0, 0),
              OnCountDownChestDone);
        // Restarts the chest countdown from its full duration before the views are told.
        counterNewChest.ResetTimeSpan();
        EventMainMenuManager.instance.OnDailyRewardStateChange();
    }

    /// <summary>
    /// Từ lobby screen ,panel daily reward gọi
    /// </summary>
    public void GetDailyDataRandom()
    {
        // Picks a random entry; with an empty list the index is 0 and the lookup throws.
        data = dataController.dataInput.listRewardDaily[UnityEngine.Random.Range(0, dataController.dataInput.listRewardDaily.Count)];
    }

    void ShowCounter(TimeSpan timeSpan)
    {
        EventMainMenuManager.instance.OnDailyRewardTimeChange(timeSpan);
    }

    DataVideoReward data;
    public DataVideoReward GetData
    {
        get { return data; }
    }

    /// <summary>
    /// Done video reward để nhận count
    /// - counter = 0
    /// - ko available video
    /// - notify view
    /// - get another dataRandom
    /// </summary>
    public void OnWatchVideoRewardDone()
    {
        // Cleared before the timer restarts so that SetVideoRewardAvailable, which returns early
        // while the flag is set, can re-enable the video when the timer fires.
        IsAvailableWatchVideo = false;
        counterObj.ResetTimeSpan();
        EventMainMenuManager.instance.OnDailyRewardStateChange();
        GetDailyDataRandom();
    }

    /// <summary>
    /// Counter Watch video daily 30p
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="fromGame"></param>
    private void SetVideoRewardAvailable(int amount, bool fromGame)
    {
        // The guard makes extra timer firings harmless: the reward is re-rolled and views notified
        // only on the change from unavailable to available.
        if (IsAvailableWatchVideo)
        {
            return;
        }
        GetDailyDataRandom();
        IsAvailableWatchVideo = true;
        EventMainMenuManager.instance.OnDailyRewardStateChange();
    }
}
