using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JobView : MonoBehaviour
{
    [SerializeField]
    JobElement jobElement;
    [SerializeField]
    VerticalLayoutGroup layoutGroup;
    [SerializeField]
    Transform transElementParent;

    List<JobElement> listJobElements = new List<JobElement>();

    int tempIndex = 0;

    [SerializeField]
    bool isHideClaim = false;

    public void InitConstant(string keycounter, JobController controller)
    {
        for (int i = 0; i < DataConfig.MAX_JOB; i++)
        {
            var element = Instantiate(jobElement); // khởi tạo job hiển thị 
            element.SetHideClaim(isHideClaim);
            element.InitConstant(i, string.Format(keycounter, i), controller);
            element.transform.SetParent(transElementParent, false);
            listJobElements.Add(element);
        }

        Invoke("DisableLayoutNextFrame", 0.02f);
    }

    public void UpdateEachSecond()
    {
        for (tempIndex = 0; tempIndex < listJobElements.Count; tempIndex++)
            listJobElements[tempIndex].UpdateEachSecond();
    }

    /// <summary>
    /// Đợi 1 khoảng thời gian để thiết đặt rồi sau đó kích hoạt, tránh trường hợp phải update layout
    /// </summary>
    void DisableLayoutNextFrame()
    {
        if (layoutGroup != null)
            layoutGroup.enabled = false;
    }

    /// <summary>
    /// Thiết đặt lại trạng thái cho 1 job 
    /// </summary>
    /// <param name="index"></param>
    /// <param name="duration"></param>
    public void AnimState(int index, float duration)
    {
        listJobElements[index].DoAnimInitState(duration);
    }

    /// <summary>
    /// Thiết lập thời gian bắt đầu tính count
    /// </summary>
    /// <param name="index"></param>
    /// <param name="countedTime"></param>
    public void ResetTimeSpan(int index, TimeSpan countedTime)
    {
        listJobElements[index].ResetTimeSpan(countedTime);
    }

    /// <summary>
    /// Đặt trạng thái block để xử lý vấn đề xử lý nhiệm vụ
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isAvailable"></param>
    public void SetUnlockState(int index, bool isAvailable)
    {
        listJobElements[index].SetStateLocking(isAvailable);
    }
    /// <summary>
    /// Đặt nội dung cho 1 job
    /// </summary>
    /// <param name="index"></param>
    /// <param name="tittle"></param>
    /// <param name="content"></param>
    public void SetTittleAndContent(int index, string tittle, string content)
    {
        listJobElements[index].SetTitleAndContent(tittle, content);
    }

    /// <summary>
    /// Đặt icon cho 1 job
    /// </summary>
    /// <param name="index"></param>
    /// <param name="sprIcon"></param>
    public void SetIcon(int index, Sprite sprIcon)
    {
        listJobElements[index].SetIcon(sprIcon);
    }

    /// <summary>
    /// Sắp xếp lại thứ tự hiển thị của các job
    /// </summary>
    /// <param name="newSort"></param>
    public void SortListJob(List<int> newSort)
    {
        for (int i = 0; i < newSort.Count; i++)
        {
            var job = listJobElements[newSort[i]];
            // chuyển vvị trí do sort
            job.transform.SetSiblingIndex(i);
        }
    }

    public void SetState(int index, bool isDone, string state)
    {
        listJobElements[index].SetState(isDone, state);
    }

    public void SetReward(int index, JobBasicReward[] listReward)
    {
        listJobElements[index].SetReward(listReward);
    }
}
