using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using System;

/// <summary>
/// Quản lý hiển thị UI thông tin về job
/// </summary>
public class JobController : AbsExtraScreenController
{
    JobView jobView;
    [SerializeField]
    MissionController missionController;

    List<int> listIndexJob;

    #region KEY_CONST
    const string keyTimeSave = "KeyJobTimeSave{0}"; 
    const string keyGeneralTimeSave = "KeyGeneralTimeSave";
    #endregion

    const float delayShowAnim = 0.3f;

    public override void InitConstant()
    {
        base.InitConstant();
        jobView = GetComponent<JobView>();

        listIndexJob = dataController.UserProfile.dataPlayer.listCurrentIndexJob;
        jobView.InitConstant(keyTimeSave, this);

        if (missionController != null)
            missionController.InitConstant();

        SetUpJob();
        InitState();
    }

    public override void UpdateEachSecond()
    {
        base.UpdateEachSecond();
        if (missionController != null)
            missionController.UpdateEachSecond();
        jobView.UpdateEachSecond();
    }

    /// <summary>
    /// Thiết lập các thông tin icon và phần thưởng của job
    /// </summary>
    void SetUpJob()
    {
        DataJob dataJob;
        bool isAvailable;
        for (int i = 0; i < listIndexJob.Count; i++)
        {
            isAvailable = GetAvailableJob(i);
            dataJob = dataController.dataInput.listJobs[listIndexJob[i]];
            int indexIcon = DataConfig.HASH_ID_JOB_BASE[(int)dataJob.targetJob];
            jobView.SetIcon(i, (isAvailable) 
                ? dataController.dataResource.listIconJob[indexIcon] 
                : dataController.dataResource.sprJobWaiting);
            jobView.SetReward(i, dataJob.jobReward);
        }
    }
    public override void InitState()
    {
        DataJob data;
        bool isAvailable, isDone;
        for (int i = 0; i < listIndexJob.Count; i++)
        {
            jobView.AnimState(i, (i + 1) * delayShowAnim);
            isAvailable = GetAvailableJob(i);
            jobView.SetUnlockState(i, isAvailable);
            data = dataController.dataInput.listJobs[listIndexJob[i]];
            isDone = data.IsDoneJob();
            if (isAvailable)
                jobView.SetState(i, isDone, data.GetProcess());
            data = dataController.dataInput.listJobs[listIndexJob[i]];
            jobView.SetTittleAndContent(i, data.titleJob, data.descriptionJob);
        }
        base.InitState();
    }

    /// <summary>
    /// Kiểm tra xem job có bị disable không
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool GetAvailableJob(int index)
    {
        return PlayerPrefs.GetInt(string.Format("keyAvailableJob{0}", index), 0) == 0;
    }

    /// <summary>
    /// Thiết đặt cho trạng thái của job, bật lên hoạc tắt xuống
    /// </summary>
    /// <param name="index"></param>
    public void SetAvailableStateJob(int index, bool isAvailable)
    {
        PlayerPrefs.SetInt(string.Format("keyAvailableJob{0}", index), isAvailable ? 0 : 1);
        if (isAvailable)
        {
            DateTime startTimer = GetTimeSave() + new TimeSpan(2, 0, 0);
            SetTimeStartCount(startTimer);
        }
    }

    /// <summary>
    /// Thiết lập thời gian bắt đầu đếm
    /// </summary>
    /// <param name="timer"></param>
    private void SetTimeStartCount(DateTime timer)
    {
        PlayerPrefs.SetString(keyGeneralTimeSave, timer.ToBinary().ToString());
    }

    private int NumberOfJobCouting()
    {
        int counter = 0;
        for (int i = 0; i < listIndexJob.Count; i++)
        {
            if (GetAvailableJob(i))
                continue;
            counter++;
        }
        return counter;
    }
    #region Counter
    private TimeSpan GetTimeSpanCounted()
    {
        return DateTime.Now - GetTimeSave();
    }

    /// <summary>
    /// Lấy có thời gian bắt đầu là thời gian được lưu
    /// </summary>
    /// <returns></returns>
    private DateTime GetTimeSave()
    {
        return DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(keyGeneralTimeSave)));
    }
    #endregion

    /// <summary>
    /// Nhận phần thưởng của 1 jpb
    /// </summary>
    /// <param name="index"></param>
    public void ClaimJobReward(int index)
    {
        DataJob data = dataController.dataInput.listJobs[listIndexJob[index]];

        // khi claim vào thì kiểm tra xem đã được hoàn thành chưa
        if (!data.IsDoneJob())
            return;

        // khi claim vào thì kiểm tra trạng thái available của nó 
        if (!GetAvailableJob(index))
            return;

        if (NumberOfJobCouting() == 0)
        {
            SetTimeStartCount(DateTime.Now);
        }

        SetAvailableStateJob(index, false);
        TimeSpan startSpan = new TimeSpan((listIndexJob.Count - NumberOfJobCouting()) * 2, 0, 0) + GetTimeSpanCounted();
        jobView.ResetTimeSpan(index, startSpan);

        JobBasicReward reward;
        Sprite sprIcon;
        for (int i = 0; i < data.jobReward.Length; i++)
        {
            reward = data.jobReward[i];
            if (reward.quantity == 0)
                continue;
            dataController.UserProfile.UpdateReward(reward.TypeReward, reward.Quantity);
            // spawn item
            int indexIcon = (int)reward.TypeReward;
            sprIcon = dataController.dataResource.listIconReward[indexIcon];
            GameObject fxPick = dataController.dataResource.listFxIconReward[indexIcon];

            dataController.SpawnCurrency(sprIcon, fxPick, transform.position, EventGlobalManager.Instance.OnGetRewardTransform(reward.TypeReward).position, 3);

            switch (reward.TypeReward)
            {
                case TypeGift.COIN: 
                    Analystics.LogEarnCoin(ReasonEarnCoin.mission, reward.Quantity); break;
                case TypeGift.DIAMOND:
                    Analystics.LogEarnGem(ReasonEarnGem.mission, reward.Quantity); break;
                case TypeGift.GOLD_CASH:
                    Analystics.LogEarnGear(ReasonEarnGear.mission, reward.Quantity); break;
            }
        }
        // update data cho job
        dataController.UserProfile.UpdateDataIndexJob(index);
        // hiển thị lại jpb ở đây luôn
        SetUpJob();
        InitState();
    }
}
