/*
 * The daily check-in panel (IndexExtraUIObject.DAILY_CHECK_IN), opened once a day at the menu
 * start while DataDailyLogin.CanShowPopUp. It shows the gift of the day after the last one taken
 * (DayRewardedIndex + 1). Claim grants that gift once: the day is written as taken first, then
 * the reward goes through UserProfile.UpdateReward, the currency flies to the top bar and the
 * panel closes. Closing without claiming keeps the gift for the next check-in.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyCheckInController : AbsExtraScreenController
{
    private const string FORMAT_DAY = "Day {0}";

    [SerializeField] private Text txtDay;
    [SerializeField] private Image imgGift;
    [SerializeField] private Text txtQuantity;
    [SerializeField] private GameObject objHighlight;
    [SerializeField] private Button btnClaim;

    private BackObj backObj;
    private DataDailyLogin dataDailyLogin;
    private int indexDay;

    public override void InitConstant()
    {
        base.InitConstant();
        backObj = GetComponent<BackObj>();
        dataDailyLogin = dataController.dataInput.dailyGifts;
        btnClaim.onClick.AddListener(OnClickClaim);
        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        indexDay = dataDailyLogin.DayRewardedIndex + 1;
        if (indexDay >= dataDailyLogin.lsDailyGift.Count)
        {
            btnClaim.interactable = false;
            return;
        }

        DataDailyGift gift = dataDailyLogin.GetGiftInfo(indexDay);
        txtDay.text = string.Format(FORMAT_DAY, indexDay + 1);
        imgGift.sprite = dataController.dataResource.listIconReward[(int)gift.typeGift];
        txtQuantity.text = gift.quantity.ToString();
        objHighlight.SetActive(gift.hightlight);
        btnClaim.interactable = true;
    }

    private void OnClickClaim()
    {
        // Granted once: the day must still be the one after the last taken.
        if (indexDay != dataDailyLogin.DayRewardedIndex + 1 || indexDay >= dataDailyLogin.lsDailyGift.Count)
        {
            return;
        }
        AudioAssistant.Shot("UI_Lab_Upgrade_Success");
        btnClaim.interactable = false;

        DataDailyGift gift = dataDailyLogin.GetGiftInfo(indexDay);
        dataDailyLogin.DayRewardedIndex = indexDay;
        dataController.UserProfile.UpdateReward(gift.typeGift, gift.quantity);

        Transform transTarget = EventGlobalManager.Instance.OnGetRewardTransform(gift.typeGift);
        if (transTarget != null)
        {
            int indexIcon = (int)gift.typeGift;
            dataController.SpawnCurrency(dataController.dataResource.listIconReward[indexIcon],
                dataController.dataResource.listFxIconReward[indexIcon], imgGift.transform.position, transTarget.position, 3);
        }

        backObj.DoOff();
    }
}
