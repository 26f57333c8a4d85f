/*
 * One rewarded-video offer: its ad type, rewards and description, and the player's answers to it.
 * The show/finish/close counters live in PlayerPrefs under the ad type, so they last across runs
 * until VideoRewardController resets them (every 36 h). An offer can show while it has been
 * shown fewer than DataConfig.MAXPUSH times since the last reset; PercentLike is the share of
 * shows the player watched to the end. Rewards grow with the player's level by factorFollowLevel,
 * as JobBasicReward does: factor of level L is factorFollowLevel[L - 1], the last one past the end.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataVideoReward", fileName = "VideoReward.asset")]
public class DataVideoReward : SerializedScriptableObject
{
    public AdsType adType;

    public int priority;

    public Dictionary<TypeGift, int> reward = new Dictionary<TypeGift, int>();

    public Dictionary<TypeGift, float[]> factorFollowLevel = new Dictionary<TypeGift, float[]>();

    public string adDescription;

    public int CountShowPopUp
    {
        get { return PlayerPrefManager.GetInt("VIDEO_REWARD_SHOW_" + adType, 0); }
        set { PlayerPrefManager.SetInt("VIDEO_REWARD_SHOW_" + adType, value); }
    }

    public int CountFinishPopUp
    {
        get { return PlayerPrefManager.GetInt("VIDEO_REWARD_FINISH_" + adType, 0); }
        set { PlayerPrefManager.SetInt("VIDEO_REWARD_FINISH_" + adType, value); }
    }

    public int CountClosePopUp
    {
        get { return PlayerPrefManager.GetInt("VIDEO_REWARD_CLOSE_" + adType, 0); }
        set { PlayerPrefManager.SetInt("VIDEO_REWARD_CLOSE_" + adType, value); }
    }

    public virtual bool CanShow()
    {
        return reward.Count > 0 && CountShowPopUp < DataConfig.MAXPUSH;
    }

    /// <summary>
    /// Percent of the shows that ended with the video watched; 0 before the first show.
    /// </summary>
    public float PercentLike()
    {
        int countShow = CountShowPopUp;
        if (countShow == 0)
        {
            return 0;
        }
        return CountFinishPopUp * 100f / countShow;
    }

    public void ResetCounter()
    {
        CountShowPopUp = 0;
        CountFinishPopUp = 0;
        CountClosePopUp = 0;
    }

    public float GetFactorReward(TypeGift type, int level)
    {
        float[] factors;
        if (!factorFollowLevel.TryGetValue(type, out factors) || factors == null || factors.Length == 0)
        {
            return 1;
        }
        int index = Mathf.Clamp(level, 1, factors.Length) - 1;
        return (float)Math.Round(factors[index], 1);
    }
}
