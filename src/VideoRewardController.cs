/*
 * Picks which rewarded-video offer to show and resets offer counters on a fixed cycle. The last
 * reset time is kept in PlayerPrefs as a DateTime binary string. Init calls ResetCounter, which
 * clears every offer's counters once HOUR_TO_RESET_SESSION_VIDEO_REWARD hours have passed since
 * that time. AdsCanShow returns none if no ad is ready. It returns offer4 once enough hours have
 * passed since PlayerPrefManager.DayNearestOutGame. Otherwise it returns the showable offer with
 * the highest PercentLike, and ties go to the lower priority number.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class VideoRewardController : MonoBehaviour
{
    private const string LAST_TIME_RESET_VIDEO_REWARD = "LAST_TIME_RESET_VIDEO_REWARD";
    internal static DateTime LastTimeResetVideoReward
    {
        get
        {
            if (PlayerPrefs.HasKey(LAST_TIME_RESET_VIDEO_REWARD))
            {
                long value = Convert.ToInt64(PlayerPrefs.GetString(LAST_TIME_RESET_VIDEO_REWARD));
                return DateTime.FromBinary(value);
            }
            // With no saved time, this reports one full period ago, so the first ResetCounter call
            // finds the period already over.
            return UnbiasedTime.Instance.Now.AddHours(-DataConfig.HOUR_TO_RESET_SESSION_VIDEO_REWARD);
        }
        set
        {
            PlayerPrefs.SetString(LAST_TIME_RESET_VIDEO_REWARD, value.ToBinary().ToString());
            PlayerPrefs.Save();
        }
    }


    public void Init()
    {
        ResetCounter();
    }

    public AdsType AdsCanShow()
    {
        if (!RocketRewardAds.Instance.IsReady())
        {
            return AdsType.none;
        }
        if (CanBonusOffer4())
            return AdsType.offer4;

        if (!ResultCollection.Instance.isHasResult)
        {
            return AdsType.none;
        }

        var listData = DataController.instance.dataInput.listDataReward;

        DataVideoReward dataToShow = null;


        // The loop starts at 1, so the first listDataReward entry is never chosen here.
        for (int i = 1; i < listData.Count; i++)
        {
            if (listData[i].CanShow())
            {
                if (dataToShow == null ||
                    (dataToShow.PercentLike() < listData[i].PercentLike()) ||
                        (dataToShow.PercentLike() == listData[i].PercentLike() &&
                        listData[i].priority < dataToShow.priority))
                    dataToShow = listData[i];
            }
        }
        if (dataToShow == null)
            return AdsType.none;
        else
            return dataToShow.adType;
    }

    public bool CanBonusOffer4()
    {
        // Offer 4 becomes due HOUR_TO_BONUS_OFFER_4 hours after DayNearestOutGame. AdsCanShow
        // checks it before the result requirement.
        TimeSpan timeToOffer4 = PlayerPrefManager.DayNearestOutGame.AddHours(DataConfig.HOUR_TO_BONUS_OFFER_4) - UnbiasedTime.Instance.Now;

        bool condition = timeToOffer4.Ticks < 0;

        if (condition)
        {
            return true;
        }
        return false;
    }

    public void ResetCounter()
    {
        var timeToReset = LastTimeResetVideoReward.AddHours(DataConfig.HOUR_TO_RESET_SESSION_VIDEO_REWARD) - UnbiasedTime.Instance.Now;
        if (timeToReset.Ticks <= 0)
        {
            var listData = DataController.instance.dataInput.listDataReward;
            for (int i = 0; i < listData.Count; i++)
            {
                listData[i].ResetCounter();
                LastTimeResetVideoReward = UnbiasedTime.Instance.Now;
            }
        }
    }
}
