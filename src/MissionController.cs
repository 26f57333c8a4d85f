/*
 * Drives the mission panel in the left menu. InitConstant sets up the MissionView and then calls
 * InitState. InitState picks one of three view states: not active, out of missions, or the current
 * mission with its icon, description, progress, level and rewards. Each second, while missions are
 * active and the menu scene controller exists, it formats the mission counter's delta as a time
 * string. OnClickClaim pays out the current level's rewards, advances the level, resets progress
 * and re-runs InitState. Mission index, level and progress are all read from the player profile.
 */
using System;
using UnityEngine;
/// <summary>
/// Class điều khiên mission UI trên left menu trang chủ
/// </summary>
public class MissionController : AbsController
{
    MissionView missionView;
    public bool isShowCounter = false;

    public override void InitConstant()
    {
        base.InitConstant();
        missionView = GetComponent<MissionView>();
        missionView.InitConstant(this);
        InitState();
    }

    /// <summary>
    /// Thời gian còn lại để dùng mission
    /// </summary>
    public void OnCounterMissionTimeChange(TimeSpan timeRemain)
    {
        // TotalHours is cast to int so that spans over a day do not wrap. For example, 30 h 5 min
        // shows as "30:05:00". At 100 hours or more the hour field grows to three digits.
        string timeString = string.Format("{0:00}:{1:00}:{2:00}", (int)timeRemain.TotalHours, timeRemain.Minutes, timeRemain.Seconds);
        missionView.OnShowTimeRemain(timeString);
    }

    /// <summary>
    /// Mission được phát ra mỗi giây
    /// </summary>
    public override void UpdateEachSecond()
    {
        base.UpdateEachSecond();
        // While missions are inactive, the time label is not updated at all.
        if (!dataController.UserProfile.dataPlayer.isActiveMission)
            return;

        // This skips the update when the menu scene controller, which owns the mission counter,
        // does not exist.
        if (UISceneMenuController.instance == null)
            return;
        OnCounterMissionTimeChange(UISceneMenuController.instance.counterMission.GetDeltaTime());
    }

    public override void InitState()
    {
        base.InitState();
        // mission chưa available
        if (!IsAvailable())
        {
            // The two early exits differ only in the third argument: false here and true for the
            // out-of-missions case.
            missionView.SetStateAvailable(false, dataController.dataResource.sprMissionNotAvaialble, false);
            return;
        }
        // đã làm hết mission thì không còn available nữa
        if (IsOutOfMission())
        {
            missionView.SetStateAvailable(false, dataController.dataResource.sprMissionNotAvaialble, true);
            return;
        }
        // sẽ hiển thị UI bình thường
        missionView.SetStateAvailable(true, dataController.dataResource.sprMissionAvaialble, false);

        // The mission index, level index and collected amount all come from the player profile and
        // index straight into the input lists.
        int indexMission = dataController.UserProfile.dataPlayer.currentIndexMission;
        ShopDataMission dataMission = dataController.dataInput.listDataMissions[indexMission];
        Sprite sprMissionIcon = dataController.dataResource.listIconMissions[(int)dataMission.itemMission];
        int indexLevel = dataController.UserProfile.dataPlayer.currentMissionLevel;
        MissionData data = dataMission.listData[indexLevel];
        // The description is a format string. Its {0} is replaced with the amount the current
        // level requires.
        string description = string.Format(dataMission.description, data.amountCollection);

        // If 3 are collected of 10 needed, this shows "3/10". The level is shown 1-based, so level
        // index 0 of 5 shows "1/5".
        string challengeCounter = string.Format("{0}/{1}", dataController.UserProfile.dataPlayer.currentMissionAmountCollection, data.amountCollection);
        string missionLevel = string.Format("{0}/{1}", (dataController.UserProfile.dataPlayer.currentMissionLevel + 1), dataMission.listData.Count);

        missionView.SetStateMission(sprMissionIcon, dataMission.tittle, description, challengeCounter, missionLevel);
        missionView.SetReward(data.listRewards);
        // Claiming is enabled only once the collected amount reaches the required amount.
        missionView.SetInteractiveStateButtonClaim(
            dataController.UserProfile.dataPlayer.currentMissionAmountCollection >= data.amountCollection
            );
        
    }

    /// <summary>
    /// Xử lý khi click nhaanh phần thưởng
    /// </summary>
    public void OnClickClaim()
    {
        // No completion check happens here. Only the claim button's interactable state, set in
        // InitState, gates this call.
        AudioAssistant.Shot("SoundButton");

        int indexMission = dataController.UserProfile.dataPlayer.currentIndexMission;
        ShopDataMission dataMission = dataController.dataInput.listDataMissions[indexMission];
        int indexLevel = dataController.UserProfile.dataPlayer.currentMissionLevel;
        MissionData data = dataMission.listData[indexLevel];

        JobBasicReward reward;
        Sprite sprIcon;
        for (int i = 0; i < data.listRewards.Length; i++)
        {
            reward = data.listRewards[i];
            // A reward with zero quantity is skipped entirely: no profile update, effect or
            // analytics.
            if (reward.quantity == 0)
                continue;

            dataController.UserProfile.UpdateReward(reward.TypeReward, reward.Quantity);
            
            // spawn currency
            int indexIcon = (int)reward.TypeReward;
            sprIcon = dataController.dataResource.listIconReward[indexIcon];
            GameObject fxPick = dataController.dataResource.listFxIconReward[indexIcon];

            // Currency icons fly from this panel to the reward type's target transform, with 3
            // passed as the spawn count.
            dataController.SpawnCurrency(sprIcon, fxPick, transform.position, EventGlobalManager.Instance.OnGetRewardTransform(reward.TypeReward).position, 3);

            // Only coin, diamond and gold cash rewards are logged. Other reward types are granted
            // without an analytics event.
            switch (reward.TypeReward)
            {
                case TypeGift.COIN:
                    Analystics.LogEarnCoin(ReasonEarnCoin.mission, reward.Quantity);
                    break;
                case TypeGift.DIAMOND:
                    Analystics.LogEarnGem(ReasonEarnGem.mission, reward.Quantity);
                    break;
                case TypeGift.GOLD_CASH:
                    Analystics.LogEarnGear(ReasonEarnGear.mission, reward.Quantity);
                    break;
            }
        }

        // The level goes up by one and progress is reset. InitState then re-reads both, and shows
        // the out-of-missions state if no level is left.
        dataController.UserProfile.UpdateLevelCurrentMission(1);
        dataController.UserProfile.ResetCurrentMissionAmount();

        InitState();
    }

    #region Utilities method
    /// <summary>
    /// Kiểm tra xem mình đã mở mission chưa
    /// </summary>
    /// <returns></returns>
    private bool IsAvailable()
    {
        // Both conditions must hold. A mission index of -1 means no mission is assigned.
        return dataController.UserProfile.dataPlayer.isActiveMission && dataController.UserProfile.dataPlayer.currentIndexMission != -1;
    }

    /// <summary>
    /// Kiểm tra xem người dùng đã làm hết mission đấy chưa
    /// </summary>
    /// <returns></returns>
    private bool IsOutOfMission()
    {
        // A return value of -1 from the data controller is treated as no remaining mission.
        if (dataController.GetAmountNeededMissionCollection() == -1)
            return true;
        return false;
    }

    #endregion
}
