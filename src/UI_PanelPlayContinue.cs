/*
 * Runs the revive panel shown after the player dies. InitFirst must be called once to store the
 * references and hook up the four buttons. Init runs each time the panel opens and starts a
 * five-second countdown in real time. The player continues by spending gems, by watching a
 * rewarded video or, in tutorial step 1, through the free button or when the countdown runs out; a
 * successful continue stops the countdown, raises OnPlayContinues and hides the panel. Otherwise
 * OnGameOver is raised, unless isTouchedPlayContinue shows that a continue is already underway.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_PanelPlayContinue : MonoBehaviour
{
    ScenePlayController scenePlayController;
    DataController dataController;
    [SerializeField] AbsExtraScreenController buyGemContinue;
    [SerializeField] Button btnPlayContinue;
    [SerializeField] Button btn_AdsToContinue;
    [SerializeField] Button btn_Free;
    [SerializeField] Button btnEndContinue;
    [SerializeField] Image imgCountDown;
    [SerializeField] Sprite[] listAvatarNumber;
    [SerializeField] Text txtPlayContinue;
    [SerializeField] GameObject character;
    [SerializeField] Image iBgButtonWatch, iBgButtonGem;
    /// <summary>
    /// playedAds allows only one video continue, because InitFirst is its only reset.
    /// isTouchedPlayContinue blocks the game-over path while a continue is in progress.
    /// </summary>
    bool playedAds = false, isTouchedPlayContinue;
    IEnumerator countDownContinue;
    bool canCountDown;

    public void InitFirst(ScenePlayController scenePlayController, DataController dataController)
    {
        this.scenePlayController = scenePlayController;
        this.dataController = dataController;
        btn_AdsToContinue.onClick.AddListener(OnClickPlayAdsToContinue);
        btnPlayContinue.onClick.AddListener(OnPlayContinueByBuyGem);
        btnEndContinue.onClick.AddListener(OnEndPlayContinue);
        btn_Free.onClick.AddListener(OnPlayContinue);
        playedAds = false;
    }

    public void Init()
    {
        ResultCollection.Instance.UpdateData();
        txtPlayContinue.text = ResultCollection.Instance.GetDiamondNeed().ToString();
        canCountDown = true;
        isTouchedPlayContinue = false;
        character.SetActive(false);
        iBgButtonWatch.sprite = dataController.dataResource.spriteButtonPurple;
        // The continue paths turn off raycasts on the end button; this turns them back on 0.8 real
        // seconds after the panel reopens.
        StartCoroutine(I_IgnoreBuyGem(0.8f));
        InitStateButtonPlayContinue();
        InitABTesting();
        if (canCountDown)
        {
            countDownContinue = CountDownContinue();
            StartCoroutine(countDownContinue);
        }
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1)
        {
            btn_Free.gameObject.SetActive(true);
            btnPlayContinue.gameObject.SetActive(false);
        }
        else
        {
            btn_Free.gameObject.SetActive(false);
            btnPlayContinue.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// True only when the player lacks the gems, in-app purchasing is initialized and the
    /// first-time tutorial is not running; in that case the purchase popup is offered.
    /// </summary>
    public bool CanShowPanelGemContinue()
    {
        if (ResultCollection.Instance.GetDiamondNeed() > dataController.UserProfile.dataPlayer.diamond
            && dataController.inAppController.IsInitialized()
            && !MainMenuTutorialManager.IsFirstTimeTutorial)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// When the purchase popup closes, the price is charged if the balance now covers it. Otherwise
    /// the countdown restarts from 5, because OnPlayContinueByBuyGem stopped it before opening the
    /// popup.
    /// </summary>
    public void InitPanelBuyGemContinue()
    {
        buyGemContinue.InitConstant();
        buyGemContinue.SetActivePanel(true);
        buyGemContinue.GetComponent<BackObj>().delegateOnThisPopUpHide = () => {
            if (dataController.UserProfile.dataPlayer.diamond >= ResultCollection.Instance.GetDiamondNeed())
            {
                dataController.UserProfile.UpdateDiamond(-ResultCollection.Instance.GetDiamondNeed());
                // Caps numberClickContinues at the last index of listGemBuyToPlayContinues; with 4
                // entries the counter stops at 3.
                if (ResultCollection.Instance.numberClickContinues < dataController.dataInput.listGemBuyToPlayContinues.Count - 1)
                    ResultCollection.Instance.numberClickContinues += 1;
                OnFinishedWathVideoAds();
            }
            else
            {
                countDownContinue = CountDownContinue();
                StartCoroutine(countDownContinue);
            }
        };
    }

    /// <summary>
    /// The gem button is disabled and grey only when gems are short during the first-time tutorial.
    /// In every other case it stays enabled, and a tap the player cannot afford either opens the
    /// purchase popup or does nothing.
    /// </summary>
    public void InitStateButtonPlayContinue()
    {
        if (ResultCollection.Instance.GetDiamondNeed() > dataController.UserProfile.dataPlayer.diamond && MainMenuTutorialManager.IsFirstTimeTutorial)//not enough gem
        {
            btnPlayContinue.interactable = false;
            btnPlayContinue.GetComponent<ButtonTouchHandler>().interactable = false;
            iBgButtonGem.sprite = dataController.dataResource.spriteButtonGray;
            txtPlayContinue.color = Color.white;
        }
        else
        {

            btnPlayContinue.interactable = true;
            btnPlayContinue.GetComponent<ButtonTouchHandler>().interactable = true;
            iBgButtonGem.sprite = dataController.dataResource.spriteButtonYellow;
        }
    }

    /// <summary>
    /// Shows the video button only when the remote flag video_ads_continue_button is on (default
    /// true), an ad is ready, no video continue has been used and tutorial step 1 is not running.
    /// </summary>
    public void InitABTesting()
    {
        if (!RocketRemoteConfig.GetBoolConfig("video_ads_continue_button", true) ||
            !Singleton<RocketRewardAds>.Instance.IsReady()|| playedAds || (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1))
            btn_AdsToContinue.gameObject.SetActive(false);
        else
        {
            btn_AdsToContinue.gameObject.SetActive(true);
            Analystics.LogShowVideoRewardAds(AdsType.play_continue);
        }
    }

    private void HandleAdsOpen()
    {
    }

    /// <summary>
    /// Finished grants the continue. Skipped clears the in-progress flag and calls
    /// OnEndPlayContinue, which ends the game outside tutorial step 1. Failed leaves the panel open
    /// with a grey video button.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                playedAds = true;
                Analystics.LogFinishedVideoRewardAds(AdsType.play_continue);
                scenePlayController.evenGamePlayManager.UpdateJobData(202);
                OnFinishedWathVideoAds();
                break;

            case ShowResult.Skipped:
                isTouchedPlayContinue = false;
                Analystics.LogSkippedVideoRewardAds(AdsType.play_continue);
                OnEndPlayContinue();
                break;

            case ShowResult.Failed:
                isTouchedPlayContinue = false;
                character.SetActive(true);
                iBgButtonWatch.sprite = dataController.dataResource.spriteButtonGray;
                Analystics.LogFailledVideoRewardAds(AdsType.play_continue);
                break;
        }
    }

    /// <summary>
    /// Shows the listAvatarNumber entries from 5 down to 1, one per real second, so slow motion
    /// does not stretch the countdown; the array needs at least six entries.
    /// </summary>
    private IEnumerator CountDownContinue()
    {
        int time = 5;
        for (int i = time; i > 0; i--)
        {
            imgCountDown.sprite = listAvatarNumber[i];
            AudioAssistant.Shot("countDown");
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
        }
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1)
            OnFinishedWathVideoAds();
        else
            OnEndPlayContinue();
    }

    private IEnumerator I_IgnoreBuyGem(float time)
    {
        yield return CoroutineUtil.WaitForRealSeconds(time);
        btnEndContinue.GetComponent<Image>().raycastTarget = true;
    }

    /// <summary>
    /// isTouchedPlayContinue is set before the ad is shown, so a countdown that expires during the
    /// video does not raise game over.
    /// </summary>
    void OnClickPlayAdsToContinue()
    {
        if (playedAds) return;
        if (Singleton<RocketRewardAds>.Instance.IsReady())
        {
            isTouchedPlayContinue = true;
            Singleton<RocketRewardAds>.Instance.Show(HandleAdsOpen, HandleShowResult, VideoReason.RESPAWN);
        }
    }

    void OnPlayContinueByBuyGem()
    {
        if (CanShowPanelGemContinue())
        {
            InitPanelBuyGemContinue();
            StopCoroutine(countDownContinue);
        }
        else
            OnPlayContinue();
    }

    /// <summary>
    /// Does nothing when gems are short, and the countdown keeps running. On success it charges the
    /// price and disables raycasts on the end button so a late tap cannot end the game. It then
    /// raises OnPlayContinues and hides the panel.
    /// </summary>
    void OnPlayContinue()
    {
        int gemCurrent = dataController.UserProfile.dataPlayer.diamond;
        int gemNeed = ResultCollection.Instance.GetDiamondNeed();
        if (gemNeed <= gemCurrent)
        {
            isTouchedPlayContinue = true;
            btnEndContinue.GetComponent<Image>().raycastTarget = false;
            dataController.UserProfile.UpdateDiamond(-gemNeed);
            Analystics.LogSpentGem(ReasonSpentGem.revive, gemNeed);
            scenePlayController.evenGamePlayManager.UpdateJobData(202);
            StopCoroutine(countDownContinue);
            scenePlayController.evenGamePlayManager.OnPlayContinues();
            if (ResultCollection.Instance.numberClickContinues < dataController.dataInput.listGemBuyToPlayContinues.Count - 1)
                ResultCollection.Instance.numberClickContinues += 1;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// In tutorial step 1 this never ends the game; it attempts a continue instead.
    /// </summary>
    private void OnEndPlayContinue()
    {
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1)
        {
            OnPlayContinue();
            return;
        }
        if (isTouchedPlayContinue) return;
        scenePlayController.evenGamePlayManager.OnGameOver();
    }

    /// <summary>
    /// Continues without charging gems. It is used after the video reward, by the purchase popup
    /// once it has charged, and by the tutorial countdown.
    /// </summary>
    public virtual void OnFinishedWathVideoAds()
    {
        btnEndContinue.GetComponent<Image>().raycastTarget = false;
        StopCoroutine(countDownContinue);
        scenePlayController.evenGamePlayManager.OnPlayContinues();
        scenePlayController.playerInput.StartGameNotTouchDown();
        gameObject.SetActive(false);
    }
}
