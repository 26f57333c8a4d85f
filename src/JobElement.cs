/*
 * Shows one job row in the job list and keeps its cooldown. InitConstant builds five reward slots,
 * wires the row's button to the controller's claim, and creates a six-hour CounterRegen under the
 * per-job key it is given. InitConstant must run before UpdateEachSecond, ResetTimeSpan or a
 * click, because all of them use counterRegen or controller. While SetStateLocking has marked the
 * row unavailable, UpdateEachSecond renders the counter's span as HH:MM:SS. When the counter
 * finishes, OnCountDone asks the controller to make the job available again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class JobElement : MonoBehaviour
{
    [SerializeField]
    GameObject waitingPanel;
    [SerializeField]
    GameObject availablePanel;
    [SerializeField]
    Image imgIcon;
    [SerializeField]
    Text txtTittle;
    [SerializeField]
    Text txtContent;

    [SerializeField]
    Text txtWaitContent; // counter
    [SerializeField]
    Text txtProcess;

    [SerializeField]
    Transform transRewardParent;
    [SerializeField]
    RewardShower rewardUIShow;



    [SerializeField]
    Button btnElement;
    [SerializeField]
    Image imgDone;
    [SerializeField]
    CanvasGroup canvasNotify;

    [SerializeField]
    CanvasGroup canvasGroup;

    /// <summary>
    /// Created only in InitConstant, so it stays null until then.
    /// </summary>
    CounterRegen counterRegen;

    List<RewardShower> listRewards = new List<RewardShower>();

    /// <summary>
    /// Defaults to false, so until SetStateLocking runs, UpdateEachSecond treats the row as waiting
    /// and renders the counter.
    /// </summary>
    bool isAvailable;

    const string STRING_DIVIDE = ":";
    const string STRING_ZERO = "0";

    /// <summary>
    /// Capacity 8 matches the eight characters of "HH:MM:SS". The same buffer is reused on every
    /// tick and cleared at the start of ShowCounter.
    /// </summary>
    FastString fastStringShowTime = new FastString(8);

    JobController controller;
    int index;

    public void InitConstant(int index, string keyCounter, JobController controller)
    {
        this.index = index;
        this.controller = controller;

        // Exactly five slots are built. SetReward never shows more than five, so any reward after
        // the fifth has no slot.
        for (int i = 0; i < 5; i++)
        {
            RewardShower rewardShower = Instantiate(rewardUIShow);
            rewardShower.transform.SetParent(transRewardParent, false);
            listRewards.Add(rewardShower);
        }

        if (btnElement != null)
            btnElement.onClick.AddListener(OnClickButton);

        // Each row gets its own key from the view, a six-hour span and OnCountDone as the
        // completion callback.
        counterRegen = CounterRegen.CreateACounter(keyCounter, new TimeSpan(6, 0, 0), OnCountDone, null);
    }

    public void SetHideClaim(bool isHide)
    {
        if(btnElement != null)
            btnElement.gameObject.SetActive(!isHide);
    }

    /// <summary>
    /// Hoàn thành counter thì cho phép claim job rồi
    /// </summary>
    /// <param name="amountPlus"></param>
    /// <param name="isDoneInGame"></param>
    private void OnCountDone(int amountPlus, bool isDoneInGame)
    {
        // If the job is already available, nothing is done. Otherwise SetAvailableStateJob(true)
        // would run again and rewrite the shared start time to the saved time plus two hours.
        if (controller.GetAvailableJob(index)) // đang được available 
            return;
        controller.SetAvailableStateJob(index, true);
    }

    public void ResetTimeSpan(TimeSpan countedTime)
    {
        counterRegen.ResetTimeSpan(countedTime);
    }

    #region 
    private void OnClickButton()
    {
        if (canvasNotify != null)
            canvasNotify.alpha = 0; // turn off notify
        // The notify badge is hidden before ClaimJobReward runs. That method returns early when
        // the job is not done or not available.
        controller.ClaimJobReward(index);
        // Play sound 
        AudioAssistant.Shot("UI_OK_Back");
    }
    #endregion

    public void DoAnimInitState(float delay)
    {
        canvasGroup.alpha = 0;
        // The value passed in is used as the fade duration. The controller passes (i + 1) * 0.3,
        // so row 0 fades in over 0.3 s and row 2 over 0.9 s.
        canvasGroup.DOFade(1, delay);
    }

    /// <summary>
    /// Mỗi giây sẽ được job call để update 
    /// </summary>
    public void UpdateEachSecond()
    {
        // nếu đã hoàn thành rồi thì không update nữa
        if (isAvailable)
            return;
        ShowCounter(counterRegen.DeltaTimeSpan());
    }

    public void ShowCounter(TimeSpan span)
    {
        int hour, minutes, seconds;
        // Hours is the 0–23 component rather than TotalHours, so a span of 25 hours shows as "01".
        hour = span.Hours;
        minutes = span.Minutes;
        seconds = span.Seconds;

        fastStringShowTime.Clear();
        // Each part below 10 gets a leading zero. For example, 2 h 5 min 9 s becomes "02:05:09".
        if (hour < 10)
            fastStringShowTime.Append(STRING_ZERO);
        fastStringShowTime.Append(hour);
        fastStringShowTime.Append(STRING_DIVIDE);
        if (minutes < 10)
            fastStringShowTime.Append(STRING_ZERO);
        fastStringShowTime.Append(minutes);
        fastStringShowTime.Append(STRING_DIVIDE);
        if (seconds < 10)
            fastStringShowTime.Append(STRING_ZERO);
        fastStringShowTime.Append(seconds);
        txtWaitContent.text = fastStringShowTime.ToString();
    }

    /// <summary>
    /// Đặt icon của job
    /// </summary>
    /// <param name="sprIcon"></param>
    public void SetIcon(Sprite sprIcon)
    {
        imgIcon.sprite = sprIcon;
    }

    /// <summary>
    /// Đặt thông tin của job
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    public void SetTitleAndContent(string title, string content)
    {
        txtTittle.text = title;
        txtContent.text = content;
    }

    public void SetReward(JobBasicReward[] listBaseReward)
    {
        Sprite icon;
        string amount;
        JobBasicReward reward;

        for (int i = 0; i < listRewards.Count; i++)
        {
            // With three rewards, slots 0–2 are shown and filled, and slots 3–4 are hidden.
            if (i >= listBaseReward.Length)
                listRewards[i].gameObject.SetActive(false);
            else
            {
                listRewards[i].gameObject.SetActive(true);

                reward = listBaseReward[i];
                // The icon is looked up by the reward type's integer value.
                icon = DataController.instance.dataResource.listIconReward[(int)reward.TypeReward];
                amount = reward.Quantity.ToString();
                listRewards[i].InitState(icon, amount);
            }
        }
    }

    public void SetState(bool isDone, string state)
    {
        txtProcess.text = state;
        // The button is clickable, and the badge and done mark are shown, only while isDone is
        // true.
        if (btnElement != null)
            btnElement.interactable = isDone;
        if (canvasNotify != null)
            canvasNotify.alpha = (isDone) ? 1 : 0;

        if (imgDone != null)
            imgDone.gameObject.SetActive(isDone);
    }
    /// <summary>
    /// trạng thái này là data
    /// </summary>
    /// <param name="isAvailable"></param>
    public void SetStateLocking(bool isAvailable)
    {
        this.isAvailable = isAvailable;
        // The waiting and available panels are always set opposite to each other. The claim button
        // follows the available panel.
        waitingPanel.SetActive(!isAvailable);
        if(btnElement != null)
            btnElement.gameObject.SetActive(isAvailable);
        availablePanel.SetActive(isAvailable);
        // While waiting, the localized waiting label replaces the progress text. It stays until
        // SetState writes the progress again.
        if (!isAvailable) // nếu chưam available thì hiển thị là đang đợi
            txtProcess.text = Localization.Get(KeyLocalizationConfig.job_lb_waiting.ToString());
    }
}
