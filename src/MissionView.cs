/*
 * Shows one mission slot. InitConstant creates four reward widgets under rewardPanel and hooks the
 * claim button to the controller. SetStateAvailable turns the mission-dependent objects on or off
 * and, when no mission is available, writes a locked or out-of-missions message. SetStateMission,
 * SetReward and SetInteractiveStateButtonClaim fill in a slot that has a mission. The time text,
 * notify canvas and done image are null-checked, so the view still works when a prefab lacks them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionView : MonoBehaviour
{
    [SerializeField] private Text txtTittle;
    [SerializeField] private Text txtTittleEventProcesss;
    [SerializeField] private Text txtContent;
    [SerializeField] private Text txtAmountCollection;
    [SerializeField] private Text txtCounterTimeRemain;
    [SerializeField] private Image imgMission;
    [SerializeField] private Image imgLabel;
    [SerializeField] private Button btnClaim;
    [SerializeField] private Image imgDone;
    [SerializeField] private Transform rewardPanel;
    [SerializeField] private RewardShower rewardUIShow;
    [SerializeField] private CanvasGroup canvasNotify;

    /// <summary>
    /// These objects are shown only while a mission is available.
    /// </summary>
    [SerializeField] private GameObject[] listGameObjectDependOnAvailableState;

    private MissionController controller;
    private List<RewardShower> listRewards = new List<RewardShower>();

    /// <summary>
    /// isOutOfMission matters only when isAvailable is false. False shows the locked message with
    /// LEVEL_START_MISSION filled in; true shows the coming-soon message. When available, the text
    /// is left for SetStateMission to fill.
    /// </summary>
    public void SetStateAvailable(bool isAvailable, Sprite sprLabel, bool isOutOfMission)
    {
        imgLabel.sprite = sprLabel;
        for (int i = 0; i < listGameObjectDependOnAvailableState.Length; i++)
        {
            listGameObjectDependOnAvailableState[i].SetActive(isAvailable);
        }

        if (!isAvailable)
        {
            if (!isOutOfMission)
            {
                txtTittle.text = Localization.Get(KeyLocalizationConfig.job_lb_mission_lock.ToString());
                txtContent.text =
                    string.Format(Localization.Get(KeyLocalizationConfig.job_lb_mission_lock_level.ToString()),
                        DataConfig.LEVEL_START_MISSION);
            }
            else
            {
                txtTittle.text = Localization.Get(KeyLocalizationConfig.job_lb_out_mission.ToString());
                txtContent.text = Localization.Get(KeyLocalizationConfig.job_lb_mission_comming_soon.ToString());
            }
        }
    }

    public void OnShowTimeRemain(string TimeRemain)
    {
        if (txtCounterTimeRemain != null)
        {
            txtCounterTimeRemain.text = TimeRemain;
        }
    }

    public void InitConstant(MissionController controller)
    {
        this.controller = controller;
        // Four widgets are created, so that is the most rewards one mission can show.
        for (int i = 0; i < 4; i++)
        {
            RewardShower rewardShower = Instantiate(rewardUIShow);
            // Passing false for worldPositionStays keeps the prefab's local layout under the
            // panel.
            rewardShower.transform.SetParent(rewardPanel, false);
            listRewards.Add(rewardShower);
        }

        btnClaim.onClick.AddListener(OnClickClaimButton);
    }

    public void SetStateMission(Sprite sprMission, string tittle, string description, string amountCollection,
        string eventProcess)
    {
        imgMission.sprite = sprMission;
        txtTittle.text = tittle;
        txtContent.text = description;
        txtAmountCollection.text = amountCollection;
        txtTittleEventProcesss.text = eventProcess;
    }

    public void SetStateNotify(bool isOnNotify)
    {
        if (canvasNotify == null)
        {
            return;
        }

        canvasNotify.alpha = isOnNotify ? 1 : 0;
    }

    public void SetReward(JobBasicReward[] listBaseReward)
    {
        // The loop runs over the widgets, not the rewards. With 2 rewards, widgets 0 and 1 are
        // filled and 2 and 3 are hidden; a fifth reward would not be shown.
        for (int i = 0; i < listRewards.Count; i++)
        {
            if (i >= listBaseReward.Length)
            {
                listRewards[i].gameObject.SetActive(false);
                continue;
            }

            listRewards[i].gameObject.SetActive(true);

            JobBasicReward jReward = listBaseReward[i];
            // TypeReward's integer value indexes listIconReward, so the icon list must follow the
            // enum's order.
            Sprite sprItemReward = DataController.instance.dataResource.listIconReward[(int) jReward.TypeReward];
            string amountJobReward = "" + jReward.Quantity;
            listRewards[i].InitState(sprItemReward, amountJobReward);
        }
    }

    /// <summary>
    /// A claimable mission turns on the button, the notify alpha and the done image together.
    /// </summary>
    public void SetInteractiveStateButtonClaim(bool isInteractive)
    {
        btnClaim.interactable = isInteractive;
        SetStateNotify(isInteractive);
        if (imgDone != null)
        {
            imgDone.gameObject.SetActive(isInteractive);
        }
    }

    private void OnClickClaimButton()
    {
        controller.OnClickClaim();
    }
}
