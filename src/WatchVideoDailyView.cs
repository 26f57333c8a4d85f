/*
 * Displays the daily watch-video screen for WatchVideoDailyController. It has a row of reward
 * elements built at setup, a fixed box of reward slots, a progress bar with a completion circle,
 * countdown texts and a Spine chest. The controller calls InitConstant once to create the row and
 * wire the watch button, then drives each part through the setters. Element indices follow the
 * order in which InitConstant created them, and the click handler only forwards back to the
 * controller.
 */
using RewardAds;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoDailyView : MonoBehaviour
{
    [SerializeField] private RewardAds.RewardElement rewardElement;
    [SerializeField] private RewardAds.RewardElement[] listRewardElementBox;
    [SerializeField] private Transform transElementParent;
    [SerializeField] private Text txtDescription;
    [SerializeField] private Text txtTimeCounter;//time reset
    [SerializeField] private Text txtTimeWatch;//time watch
    [SerializeField] private Button btnWatchVideo;
    [SerializeField] private GameObject objPanelNotAvailable;
    /// <summary>
    /// Full height of the progress bar, reached when SetStateComplete gets 1.
    /// </summary>
    private const float maxValueProcess = 332.5f;
    [SerializeField] private SkeletonGraphic animBox;
    [SerializeField] private Transform transfOpenChest;
    [SpineAnimation]
    public string idleClose;
    [SpineAnimation]
    public string idleShow;
    [SpineAnimation]
    public string idleOpen;
    [SpineAnimation]
    public string openChest;

    [SerializeField] private SkeletonGraphic animMascot;
    [SerializeField] private Image imgProcesser;
    [SerializeField] private RectTransform recTransProcesser;
    [SerializeField] private Image imgCircle;
    [SerializeField] private Sprite sprProcesserDoing;
    [SerializeField] private Sprite sprProcesserDone;
    [SerializeField] private Sprite sprCircleDoing;
    [SerializeField] private Sprite sprCircleDone;

    [SerializeField] private GameObject objRewawrdPanel;
    [SerializeField] private GameObject objDefaultDialog;
    [SerializeField] private GameObject objWatchBoxReward;

    [SerializeField] private Transform fxHeartTransform;

    private WatchVideoDailyController controller;
    private List<RewardAds.RewardElement> listRewardElements = new List<RewardAds.RewardElement>();
    public void InitConstant(int numberEnement, WatchVideoDailyController controller)
    {
        for (int i = 0; i < numberEnement; i++)
        {
            RewardAds.RewardElement newElement = Instantiate(rewardElement);
            // Each copy gets its index and no callback; SetParent with false makes it follow the
            // parent's layout instead of keeping its old world position.
            newElement.InitConstant(i, null);
            newElement.transform.SetParent(transElementParent, false);
            listRewardElements.Add(newElement);
        }
        btnWatchVideo.onClick.AddListener(OnClickWatchVideo);
        this.controller = controller;
    }
    public void SetStateWatchVideo(bool isInteractive)
    {
        // The watch button and reward panel show together, and the not-available panel shows only
        // when they are hidden.
        btnWatchVideo.gameObject.SetActive(isInteractive);
        objRewawrdPanel.SetActive(isInteractive);
        objPanelNotAvailable.SetActive(!isInteractive);
    }
    public void SetStateRewardShow(bool isOpennedChest)
    {
        txtDescription.gameObject.SetActive(!isOpennedChest);
        objDefaultDialog.SetActive(isOpennedChest);
        objWatchBoxReward.SetActive(!isOpennedChest);
    }
    public void SetRewardElementBox(int index, Sprite icon, string value)
    {
        // Indices past the fixed box slots are ignored rather than throwing.
        if (index >= listRewardElementBox.Length) return;
        listRewardElementBox[index].SetIcon(icon);
        listRewardElementBox[index].SetValueString(value);
    }
    public void ShowHeartFx()
    {
        DataController.instance.SpawnerHeartFx(fxHeartTransform.position);
    }
    public Transform GetPositionOpenChestReward()
    {
        return transfOpenChest;
    }
    public void SetStateBoxAnim(bool isOpenChest)
    {
        animBox.AnimationState.SetAnimation(0, isOpenChest ? idleOpen : idleClose, true);
    }
    private void OnClickWatchVideo()
    {
        controller.OnClickWatchVideo();
    }
    public void SetStateComplete(float percent)//0 -1
    {
        recTransProcesser.sizeDelta = new Vector2(recTransProcesser.sizeDelta.x, percent * maxValueProcess);
        // Below 0.8 only the bar grows; from 0.8 to 1 the circle fills as well, so 0.9 gives a bar
        // of 299.25 and a circle fill of 0.5.
        if (percent < 0.8f)
        {
            imgCircle.gameObject.SetActive(false);
        }
        else
        {
            imgCircle.gameObject.SetActive(true);
            imgCircle.fillAmount = (percent - 0.8f) / 0.2f;
        }
    }
    public void OpenChestAnim()
    {
        animBox.AnimationState.SetAnimation(0, idleShow, true);
        // openChest is queued after idleShow with a delay of 0.5 and plays once; idleOpen then
        // loops after it with no delay.
        animBox.AnimationState.AddAnimation(0, openChest, false, 0.5f);
        animBox.AnimationState.AddAnimation(0, idleOpen, true, 0);
    }
    public void SetTimeCounter(string counterString)
    {
        txtTimeCounter.text = counterString;
    }
    public void SetDecription(string desciption)
    {
        // Turns literal backslash-n sequences in the text into real line breaks.
        txtDescription.text = desciption.Replace("\\n", "\n");
    }
    /// <summary>
    /// These index listRewardElements, so index must be below the count given to InitConstant.
    /// </summary>
    public void SetIcon(int index, Sprite sprIcon) => listRewardElements[index].SetIcon(sprIcon);
    public void SetValue(int index, int value) => listRewardElements[index].SetAmount(value);
    public void SetTimeWatch(string timeWatch) { txtTimeWatch.text = timeWatch; }
    public Transform GetTransform(int index) => listRewardElements[index].GetTransformImage();
}
