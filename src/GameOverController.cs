/*
 * Runs the end-of-run results screen. IShowUpEndGame records rep and the boss outcome, hands coin
 * and gem totals to the progress panel, then starts two coroutines side by side: one fills the exp
 * circle level by level and one plays a kill per passed rival. The exp coroutine and SkipProcess
 * both set isDoneShow, which the main coroutine waits on before swapping the progress panel for
 * the analytic panel, where a boss card or a random mascot line is shown. Exp is saved in steps,
 * and resultExp plus expToAdd always hold the unsaved part, so a skip saves exactly what is left.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameOverController : AbsExtraScreenController
{
    [SerializeField] private ProgessEndGameCotroller ProcessPanel;
    [SerializeField] private AnalyticController analyticPanel;
    [SerializeField] private Transform targetTransformCurrency;
    [SerializeField] private Transform avatarRivalTransf;

    [SerializeField] private BackObj backObj;

    /// <summary>
    /// Exp still to show and save; starts as run exp plus the rival bonus and is drawn down by
    /// I_ShowExpCircle.
    /// </summary>
    private int resultExp;
    /// <summary>
    /// Set once the exp display is finished or skipped; it gates both the panel swap and any
    /// further SkipProcess call.
    /// </summary>
    private bool isDoneShow;
    private const string formatDistance = "{0}";

    public override void InitConstant()
    {
        base.InitConstant();
        this.StartCoroutine(IShowUpEndGame());

        analyticPanel.InitConstant(this);
    }

    IEnumerator IShowUpEndGame()
    {
        resultExp = 0;
        isDoneShow = false;
        var result = ResultCollection.Instance;

        // Check boss không mang ra. Lưu luôn vào data.
        if (result.meetBoss && !result.hasDefeatedBoss) {
            RivalManager.Instance.IncreaseScoreBoss();
        }

        ProcessPanel.gameObject.SetActive(true);
        analyticPanel.gameObject.SetActive(false);

        UserProfileController userData = dataController.UserProfile;

        userData.UpdateRepInOneLevel(result.rep);
        // The stored max is only replaced when this run's rep beats it, and never during the
        // tutorial step after choosing a vehicle.
        var repMaxOld = userData.dataPlayer.RepMax;
        if (repMaxOld < result.rep)
        {
            if (!(MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == (int) TUTORIAL_PROCESS.INTRODUCTION_AFTER_CHOOSING_VEHICLE))
            {
                userData.UpdateRepMax(result.rep);
            }
        }
        ProcessPanel.InitData(this, result.coin, result.gem);
        Analystics.LogEarnCoin(ReasonEarnCoin.ingame, result.coin);
        Analystics.LogEarnGem(ReasonEarnGem.ingame, result.gem);
        resultExp = result.exp;

        var listRivalPass = RivalSpawner.Instance.listRivalPass;
        ProcessPanel.ActiveCanvasGroupRival(listRivalPass.Count > 0);
        // Each passed rival adds the level's fixed bonus, e.g. 3 rivals at 50 each add 150 to the
        // run exp.
        resultExp += listRivalPass.Count * dataController.UserProfile.levelBossData.expRivalPass;

        // Earlier runs of both coroutines are stopped first so two copies never save exp or play
        // kills at once; SkipProcess stops them through these handles.
        if (coExpCircle != null) StopCoroutine(coExpCircle);
        coExpCircle = StartCoroutine(I_ShowExpCircle());

        if (coKillRival != null) StopCoroutine(coKillRival);
        coKillRival = StartCoroutine(I_ShowRivalKill());


        yield return new WaitUntil(() => isDoneShow);

        yield return Yielders.Get(1f);
        ProcessPanel.gameObject.SetActive(false);
        analyticPanel.gameObject.SetActive(true);

        analyticPanel.ShowUpData(result.rep.ToString(), string.Format(formatDistance, result.distance), result.damage.ToString(), result.bonus.ToString());
        // Assumes at least one rival entry; the first is treated as the level boss.
        var dataBoss = dataController.UserProfile.dataPlayer.listRivalData[0];
        var isDefeatBoss = ResultCollection.Instance.hasDefeatedBoss;
        bool isHasBoss = dataBoss.IsBoss;
        bool isMeetBoss = ResultCollection.Instance.meetBoss;
        bool isStillTutorial =
            MainMenuTutorialManager.IsFirstTimeTutorial &&
            MainMenuTutorialManager.TutorialProcess == (int) TUTORIAL_PROCESS.INTRODUCTION_AFTER_CHOOSING_VEHICLE;

        // The boss card shows outside that tutorial step when the first rival is a boss and the
        // run either never met it or beat it; a met but unbeaten boss, the tutorial or no boss all
        // fall back to the mascot.
        if (!isStillTutorial && isHasBoss) {
            if (!isMeetBoss || (isMeetBoss && isDefeatBoss)) {
                analyticPanel.SetStateBoss(true);
                analyticPanel.SetMascotState(false);
                var icon = dataController.dataResource.listAvatarBoss[dataBoss.IdSprite];
                var text = dataBoss.Score.ToString();
                analyticPanel.ShowUpBossData(icon, text, isDefeatBoss);
            } else {
                analyticPanel.SetStateBoss(false);
                analyticPanel.SetMascotState(true);
                analyticPanel.SetMascotContentTalk(StringHelper.GetRandomMascotTalkEndGame);
            }
        } else {
            analyticPanel.SetStateBoss(false);
            analyticPanel.SetMascotState(true);
            analyticPanel.SetMascotContentTalk(StringHelper.GetRandomMascotTalkEndGame);
        }

        if (isMeetBoss) {
            DataController.instance.musicController.EndBossFight();
        }
    }

    /// <summary>
    /// Plays one kill and one exp currency burst per passed rival, half a second apart, flying from
    /// the rival avatar to the currency target.
    /// </summary>
    IEnumerator I_ShowRivalKill()
    {
        var listRivalPass = RivalSpawner.Instance.listRivalPass;
        for (int i = 0; i < listRivalPass.Count; i++)
        {
            Sprite avatarRival = dataController.dataResource.GetAvatarRival(listRivalPass[i].IdSprite);
            ProcessPanel.DoKillRival(avatarRival, listRivalPass[i].Name);
            int indexReward = (int)TypeGift.EXP;
            dataController.SpawnCurrency(dataController.dataResource.listIconReward[indexReward],
                dataController.dataResource.listFxIconReward[indexReward],
                avatarRivalTransf.position, targetTransformCurrency.position,3);
            yield return Yielders.Get(0.5f);
        }
    }

    Coroutine coExpCircle;
    Coroutine coKillRival;
    // The exp of the step on show, saved when the step ends or on skip.
    int expToAdd;
    
    IEnumerator I_ShowExpCircle()
    {
        // Results and rivals are saved before the first wait, so they are stored even if the
        // display is skipped.
        ResultCollection.Instance.UpdateData();
        RivalSpawner.Instance.SaveRival();
        int currentExp = 0, goalExp = 0;
        int startPercent = 0;
        int percent = 0;
        expToAdd = 0;
        // Bắt đầu từ dưới thanh exp đạt = 100% thì show level curr + 1
        while (resultExp > 0)
        {
            // Get tiến trình hiện tại & exp để lên cấp
            goalExp = dataController.GetExpRequireToLevelUp();
            // Goal and current exp are re-read each pass because the previous pass saved its exp
            // through UpdateExp.
            currentExp = dataController.UserProfile.dataPlayer.exp;
            // Tính start percent
            startPercent = (int)(currentExp * 100.0f / goalExp);
            int neededExp = goalExp - currentExp;

            // Exp needed to get full
            // Tính goal percent
            if (neededExp <= resultExp)
            {
                // With resultExp 400 the bar fills 25 to 100, 150 goes into expToAdd and 250
                // carries to the next pass.
                resultExp -= neededExp;
                percent = 100;
                expToAdd = neededExp;
            }
            else
            {// If resultExp < neededExp
                // With resultExp 100 instead, current becomes 150, the bar goes 25 to 75 and the
                // loop ends after this pass.
                expToAdd = resultExp;
                currentExp += resultExp;
                resultExp = 0;
                percent = (int)(currentExp * 100.0f / goalExp);
            }

            ProcessPanel.ShowProcessLevel(startPercent, percent);
            // This wait is the only pause in the loop, so a skip always lands while expToAdd is
            // shown but not yet saved.
            yield return Yielders.Get(2f);
            // Save exp to file
            dataController.UserProfile.UpdateExp(expToAdd);
            
        }
        // Reached at once when there is no exp, since the loop body never runs.
        isDoneShow = true;
    }

    public void SkipProcess()
    {
        // Once the display is done all exp is already saved, so returning here keeps it from being
        // added twice.
        if (isDoneShow) return;

        if (coExpCircle != null) StopCoroutine(coExpCircle);
        // resultExp already excludes the step on show, so this saves the unsaved total; in the
        // example above 150 plus 250 saves 400.
        dataController.UserProfile.UpdateExp(resultExp + expToAdd);
        var percentExp = (int)(dataController.UserProfile.dataPlayer.exp*100.0f / dataController.GetExpRequireToLevelUp());
        ProcessPanel.ShowProcessLevel(percentExp, percentExp);

        if (coKillRival != null) StopCoroutine(coKillRival);

        isDoneShow = true;
    }
}
