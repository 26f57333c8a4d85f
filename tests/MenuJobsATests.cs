// The menu's progress jobs (shared/JOBS.md M2, M15-M18, M33) as a player runs them: taps on "00 MainMenu",
// waiting, quitting and starting again; what a run earns comes through the profile calls the run makes.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// IDisposable is listed again, so the interface maps to the new Dispose below and not to
/// GameTest's.
/// </summary>
public class MenuJobsATests : GameTest, IDisposable
{
    const string Ranking = Menu + "Main/Tabs/Content/Ranking/";
    const string Jobs = Menu + "Extra/Panels/Jobs(Clone)/";
    const string Map = Menu + "Extra/Panels/Map(Clone)/";
    const string RankingTab = Menu + "Lower/TabView/tabParent/Tab(Clone)[3]/btnClicker";

    public MenuJobsATests()
    {
        // This runs after GameTest's constructor, whose Restart seeds Random with 7, so these
        // tests play with seed 3.
        UnityEngine.Random.InitState(3);
        // The run result is a singleton and M18 sets hasDefeatedBoss on it. It is cleared here and
        // in Dispose so that no run's result reaches another test.
        ResultCollection.Instance.Reset();
    }

    /// <summary>
    /// xUnit calls this through IDisposable. It clears the run result first and then lets GameTest
    /// destroy the objects and delete the PlayerPrefs file.
    /// </summary>
    public new void Dispose()
    {
        ResultCollection.Instance.Reset();
        base.Dispose();
    }

    // The game quit and started again.
    UserProfileController StartAgain()
    {
        // Restart destroys the objects and resets the statics but keeps the PlayerPrefs file, so
        // the boot that follows reads what was saved.
        Restart();
        return Boot();
    }

    /// <summary>
    /// Each StartAgain builds a new DataController, so this is read again on every use rather than
    /// kept.
    /// </summary>
    static DataInputController Data
    {
        get { return DataController.instance.dataInput; }
    }

    static string Slot(int index)
    {
        return Jobs + "transElementParent/JobElement(Clone)[" + index + "]/";
    }

    [Fact]
    public void M2_CoinsGemsLevelCarsAndUpgradesSurviveQuittingAndStartingAgain()
    {
        UserProfileController profile = Boot();
        profile.UpdateCoin(1500);
        profile.UpdateDiamond(40);
        // UpdateLevel adds to the level: a fresh profile at level 1 plus 4 gives the 5 asserted
        // after the restart.
        profile.UpdateLevel(4);
        profile.UnlockACar(11);
        profile.UpdateLevelArmorVehicle(10, 2);
        // The armor level is read before the restart and compared afterwards, so the test does not
        // depend on what UpdateLevelArmorVehicle yields.
        int armor = profile.GetDataVehicle(10).levelAmor;

        profile = StartAgain();
        Assert.Equal(1500, profile.dataPlayer.coin);
        Assert.Equal(40, profile.dataPlayer.diamond);
        Assert.Equal(5, profile.dataPlayer.level);
        Assert.True(profile.IsThisCarUnlock(11));
        Assert.Equal(armor, profile.GetDataVehicle(10).levelAmor);
        string bar = Commands.Show();
        // The bar shows coins through Utils.RoundBigNumber, so the expected text is built the same
        // way.
        Assert.Contains(Menu + "Upper/COIN: " + Utils.RoundBigNumber(1500), bar);
        Assert.Contains(Menu + "Upper/PLAYER_LEVEL: 5", bar);
    }

    [Fact]
    public void M2_ASaveFromBeforeVersion1_4IsMigrated()
    {
        // Coins were an int then, and no update had been marked done.
        PlayerPrefs.SetInt(PlayerPrefManager.keyFirstTimePlay, 1);
        PlayerPrefs.SetInt("keyDataSimpleUserCOIN", 777);
        PlayerPrefs.SetInt("keyDataSimpleUserPLAYER_LEVEL", 12);
        PlayerPrefs.SetInt("quantityVehicle10", 1);
        PlayerPrefs.SetInt("keyDataSimpleUserUSER_AVATAR_INDEX", 1);
        PlayerPrefs.SetInt("keyDataSimpleUserLEVEL_BOSS", 1);
        UserProfileController profile = Boot();
        // An avatar index saved as 1 is expected as 8 after migration, not carried over unchanged.
        Assert.Equal(8, profile.dataPlayer.avatarIndex);
        Assert.Equal(777, profile.dataPlayer.coin);
        Assert.Equal(12, profile.dataPlayer.level);
        Assert.True(profile.IsThisCarUnlock(10));
        Assert.True(profile.IsThisGunSetUnlocked(Data.listDataGunSet.Find(g => g.priceDiamond <= 0).id));
        // LEVEL_BOSS was saved as 1, so the rival count comes from zone 1's numRival plus one
        // entry. M18 shows entry 0 carrying the boss's name.
        Assert.Equal(Data.listLevelBoss[1].numRival + 1, profile.dataPlayer.listRivalData.Count);
        // The boss score is kept for the player's zone; the first zone's stays as the map shows it.
        Assert.Equal(Data.listLevelBoss[1].bossScore, PlayerPrefManager.GetScoreBoss(1));
        Assert.Equal(-1, PlayerPrefManager.GetScoreBoss(0));
        // Both update markers report that they are not a first time, so migration marks them done.
        Assert.False(PlayerPrefManager.IsFirstTimeUpdate("1.4"));
        Assert.False(PlayerPrefManager.IsFirstTimeUpdate("32"));
    }

    [Fact]
    public void M15_TheRankingShowsTheBoardAndTheBossCardAndAnimatesARivalsGain()
    {
        UserProfileController profile = Boot();
        // This is called directly to make the rivals move now, without waiting for the
        // leaderboard's due time.
        RivalManager.Instance.ChangeLeaderboard(0);
        // FindLastIndex picks the mover lowest in the list, and the cursor is expected to show it
        // first.
        int moving = profile.dataPlayer.listRivalData.FindLastIndex(r => r.ScoreChange > 0);
        RivalData rival = profile.dataPlayer.listRivalData[moving];
        int newScore = rival.Score + rival.ScoreChange;
        int count = profile.dataPlayer.listRivalData.Count;
        LevelBossData boss = Data.listLevelBoss[0];

        Do("tap " + RankingTab);
        string board = Commands.Show();
        Assert.Contains(Ranking + "transfParentRanking/RankingElement(Clone)[0]/txtIndex: 1", board);
        Assert.Contains(Ranking + "transfParentRanking/RankingElement(Clone)[0]/txtName: " + boss.nameBoss, board);
        // The player's row is numbered one past every list entry. For example, with 10 entries it
        // reads 11.
        Assert.Contains(Ranking + "transfParentRanking/PlayerRankingElement/txtIndex: " + (count + 1), board);
        Assert.Contains(Ranking + "objBossPanelInfor/txtBossName: " + boss.nameBoss, board);
        Assert.Contains(Ranking + "objBossPanelInfor/txtGemAmount: " + boss.gemReward, board);
        Assert.Contains(Ranking + "objBossPanelInfor/txtCoinAmount: " + Utils.RoundBigNumber(boss.coinReward), board);
        // After 2 seconds the cursor shows the moving rival with its score already including the
        // gain.
        Do("wait 2");
        Assert.Contains(Ranking + "rankingCusor/txtName: " + rival.Name, Commands.Show());
        Assert.Contains(Ranking + "rankingCusor/txtRepPoint: " + newScore, Commands.Show());

        // After the animation the same RivalData object holds the raised Score, and the saved
        // change is 0 at every index.
        Do("wait 12");
        Assert.Contains(rival, profile.dataPlayer.listRivalData);
        Assert.Equal(newScore, rival.Score);
        for (int i = 0; i < count; i++)
        {
            Assert.Equal(0, PlayerPrefManager.GetRivalScoreChange(i));
            Assert.Contains(Ranking + "transfParentRanking/RankingElement(Clone)[" + i + "]/txtRepPoint: " + profile.dataPlayer.listRivalData[i].Score, Commands.Show());
        }
        Assert.Contains(Ranking + "rankingCusor/txtName: " + profile.dataPlayer.nameUser, Commands.Show());
    }

    [Fact]
    public void M15_RivalsThatMoveBelowThePlayerKeepTheirNamesAndScoresOnTheBoard()
    {
        UserProfileController profile = Boot();
        profile.UpdateRepMax(profile.dataPlayer.listRivalData[2].Score + 1);
        // The due time is saved as a DateTime.ToBinary string one second in the past, so the next
        // start finds a change already due.
        PlayerPrefs.SetString("KEY_REGEN_LEADERBOARD", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
        profile = StartAgain();
        // At least one rival with a gain was below the player's RepMax, which is the case the
        // board must draw without losing names or scores.
        Assert.Contains(profile.dataPlayer.listRivalData, r => r.ScoreChange > 0 && r.Score < profile.dataPlayer.RepMax);
        Do("tap " + RankingTab);
        Do("wait 14");
        string board = Commands.Show();
        for (int i = 0; i < profile.dataPlayer.listRivalData.Count; i++)
        {
            RivalData rival = profile.dataPlayer.listRivalData[i];
            Assert.Contains(Ranking + "transfParentRanking/RankingElement(Clone)[" + i + "]/txtName: " + rival.Name, board);
            Assert.Contains(Ranking + "transfParentRanking/RankingElement(Clone)[" + i + "]/txtRepPoint: " + rival.Score, board);
        }
    }

    [Fact]
    public void M15_TheRivalsMadeToPassThePlayerAreThoseBelowIt()
    {
        UserProfileController profile = Boot();
        List<RivalData> rivals = profile.dataPlayer.listRivalData;
        profile.UpdateRepMax(rivals[4].Score + 1);
        // rivals.Count - 4 is the number of rivals from index 4 on, which are the ones the line
        // above put below the player.
        RivalManager.Instance.ChangeLeaderboard(rivals.Count - 4);
        // Each rival below the player passes it; those above keep their scores or gain.
        Assert.All(rivals, r => Assert.True(r.ScoreChange >= 0));
        // Each of those rivals ends above RepMax once its gain is added.
        Assert.All(rivals.GetRange(4, rivals.Count - 4), r => Assert.True(r.Score + r.ScoreChange > profile.dataPlayer.RepMax));
    }

    [Fact]
    public void M16_AFinishedJobPaysItsSlotWaitsAndTheNextJobComes()
    {
        UserProfileController profile = Boot();
        DataJob job = Data.listJobs[profile.dataPlayer.listCurrentIndexJob[0]];
        // Adding the job's full request to its target completes the job without playing.
        profile.UpdateQuantityJob((int)job.targetJob, job.request);
        Do("tap " + Lobby + "btnGoToMission");
        Assert.NotNull(Find(Slot(0) + "imgDone"));
        Do("tap " + Slot(0) + "btnElement");
        // A fresh profile has 0 coins, so the balance equals the first reward's quantity.
        Assert.Equal(job.jobReward[0].Quantity, profile.dataPlayer.coin);
        DataJob next = Data.listJobs[profile.dataPlayer.listCurrentIndexJob[0]];
        Assert.NotSame(job, next);
        string slots = Commands.Show();
        Assert.Contains(Slot(0) + "txtTittle: " + next.titleJob, slots);
        // Only the first digit of the seconds is matched. The wait reads just under two hours
        // whether or not a second has passed.
        Assert.Contains(Slot(0) + "waitingPanel/txtWaitContent: 01:59:5", slots);
        Assert.DoesNotContain(Slot(0) + "btnElement", slots);

        // Back when the wait is over: the slot takes the next job from the panel's next opening.
        PlayerPrefs.SetString("KeyJobTimeSave0", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
        StartAgain();
        Do("tap " + Lobby + "btnGoToMission");
        // The slot takes its next job when the panel is next opened, so the panel is closed and
        // opened again.
        Do("tap " + Jobs + "closeBtn");
        Do("tap " + Lobby + "btnGoToMission");
        slots = Commands.Show();
        // The new job starts at 0 progress toward its request.
        Assert.Contains(Slot(0) + "txtProcess: 0/" + next.request, slots);
        Assert.DoesNotContain(Slot(0) + "waitingPanel/", slots);
        Assert.Null(Find(Slot(0) + "imgDone"));
    }

    [Fact]
    public void M17_AtLevel22TheNpcBringsAMissionWhoseCollectionPaysOnClaim()
    {
        UserProfileController profile = Boot();
        // Level 1 plus 21 gives level 22, the first level at which missions unlock.
        profile.UpdateLevel(21);
        profile = StartAgain();
        Assert.True(profile.dataPlayer.isActiveMission);
        ShopDataMission mission = Data.listDataMissions[profile.dataPlayer.currentIndexMission];
        Assert.Contains(Menu + "Extra/Panels/TutMission(Clone)/NPC0/txtChat: " + mission.chatList[0], Commands.Show());
        Do("wait 1");
        Do("tap " + Menu + "Extra/Panels/TutMission(Clone)/btnNextTalk");
        Do("tap " + Lobby + "btnGoToMission");
        string panel = Commands.Show();
        Assert.DoesNotContain("TutMission(Clone)", panel);
        Assert.Contains(Jobs + "Mission/txtTittle: " + mission.tittle, panel);
        Assert.Contains(Jobs + "Mission/txtAmountCollection: 0/" + mission.listData[0].amountCollection, panel);
        // The claim button is shown as off while nothing has been collected.
        Assert.Contains("[" + Jobs + "Mission/btnClaim] (off)", panel);
        Do("tap " + Jobs + "closeBtn");

        // Collecting the first stage's full amount finishes it, so the claim after the restart is
        // allowed.
        profile.UpdateCurrentMissionAmount(mission.listData[0].amountCollection);
        profile = StartAgain();
        Assert.Contains(Lobby + "canvasMissionNotify/imgNumberMissionNotify: 1", Commands.Show()); // the done mission's badge
        Do("tap " + Lobby + "btnGoToMission");
        Do("tap " + Jobs + "Mission/btnClaim");
        // The claim pays the first reward of stage 0 into a wallet that was at 0, then moves the
        // mission on to stage 1, whose target the panel shows next.
        Assert.Equal(mission.listData[0].listRewards[0].quantity, profile.dataPlayer.coin);
        Assert.Equal(1, profile.dataPlayer.currentMissionLevel);
        Assert.Contains(Jobs + "Mission/txtAmountCollection: 0/" + mission.listData[1].amountCollection, Commands.Show());
    }

    [Fact]
    public void M18_TheMapShowsTheZonesAndABossDefeatPaysItsRewardAndOpensTheNextZone()
    {
        UserProfileController profile = Boot();
        Do("tap " + Lobby + "btnGoToMap");
        string map = Commands.Show();
        // The last boss entry gets no map element, so only Count - 1 zones are checked.
        int shown = Data.listLevelBoss.Count - 1;
        for (int i = 0; i < shown; i++)
        {
            // The map lists the zones in reverse order. For example, with shown = 3, zone 0 is
            // element 2 and zone 2 is element 0.
            string zone = Map + "parentElement/MapElement(Clone)[" + (shown - 1 - i) + "]/";
            Assert.Contains(zone + "txtMapName: " + Data.listLevelBoss[i].nameMaps, map);
            Assert.Contains(zone + "txtRepGot: " + Data.listLevelBoss[i].bossScore, map);
        }
        Do("tap " + Map + "closeBtn");

        // The first boss falls in a run; the run goes back to the menu.
        ResultCollection.Instance.hasDefeatedBoss = true;
        // Loading the menu scene plays the return from a run, with the result set above.
        SceneManager.LoadScene(MenuScene.Name);
        Engine.Run(3);
        // The map panel opens by itself on the way back.
        Assert.Contains(Map, Commands.Show());
        // Coins and gems start at 0, so they equal the boss's rewards exactly.
        Assert.Equal(Data.listLevelBoss[0].coinReward, profile.dataPlayer.coin);
        Assert.Equal(Data.listLevelBoss[0].gemReward, profile.dataPlayer.diamond);
        Assert.Equal(1, profile.dataPlayer.levelBoss);
        // The first rival entry now carries the next boss's name.
        Assert.Equal(Data.listLevelBoss[1].nameBoss, profile.dataPlayer.listRivalData[0].Name);
        // The scene load did not go through Do, so the log is checked here for script exceptions.
        Assert.False(log.ToString().Contains("Exception:"), log.ToString());
        Do("tap " + Map + "closeBtn");
        // A RateGame panel is up as well and is closed before the ranking tab is tapped.
        Do("tap " + Menu + "Extra/Panels/RateGame(Clone)/closeBtn");
        Do("tap " + RankingTab);
        Assert.Contains(Ranking + "objBossPanelInfor/txtBossName: " + Data.listLevelBoss[1].nameBoss, Commands.Show());
    }

    [Fact]
    public void M33_BackAfterTheLeaderboardsIntervalTheRivalsHaveMoved()
    {
        UserProfileController profile = Boot();
        // A pause and one frame leave every rival unmoved. A change comes only after its due time
        // has passed.
        Engine.SendApplicationPause(true);
        Engine.Step();
        Assert.DoesNotContain(profile.dataPlayer.listRivalData, r => r.ScoreChange > 0);

        // Quit; the next change falls due while away.
        PlayerPrefs.SetString("KEY_REGEN_LEADERBOARD", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
        profile = StartAgain();
        Assert.Contains(profile.dataPlayer.listRivalData, r => r.ScoreChange > 0);
        int moved = profile.dataPlayer.listRivalData.FindIndex(r => r.ScoreChange > 0);
        // The gain is saved under the rival's index and matches the gain in memory.
        Assert.Equal(profile.dataPlayer.listRivalData[moved].ScoreChange, PlayerPrefManager.GetRivalScoreChange(moved));
        DateTime next = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("KEY_REGEN_LEADERBOARD")));
        // The next change is due about timeChangeLeaderboard hours ahead: no later than that, and
        // at most 0.1 hour (6 minutes) sooner.
        Assert.InRange(next - DateTime.Now, TimeSpan.FromHours(profile.levelBossData.timeChangeLeaderboard - 0.1), TimeSpan.FromHours(profile.levelBossData.timeChangeLeaderboard));
    }

    // The branches these jobs rest on.

    [Fact]
    public void Jobs_AnUnfinishedJobCannotBeClaimed()
    {
        UserProfileController profile = Boot();
        Do("tap " + Lobby + "btnGoToMission");
        // commands.Run is used instead of Do, because Do asserts that nothing was said, and here a
        // refusal is expected.
        commands.Run("tap " + Slot(0) + "btnElement");
        Assert.Contains("not interactable", said.ToString());
        // A direct call that bypasses the button still pays nothing.
        UnityEngine.Object.FindObjectOfType<JobController>().ClaimJobReward(0);
        Assert.Equal(0, profile.dataPlayer.coin);
        // The slot is still on job index 1, the job a fresh profile starts it on.
        Assert.Equal(1, profile.dataPlayer.listCurrentIndexJob[0]);
    }

    [Fact]
    public void Jobs_AWaitingSlotCannotBeClaimedEvenWithItsNextJobDone()
    {
        UserProfileController profile = Boot();
        DataJob job = Data.listJobs[profile.dataPlayer.listCurrentIndexJob[0]];
        profile.UpdateQuantityJob((int)job.targetJob, job.request);
        Do("tap " + Lobby + "btnGoToMission");
        Do("tap " + Slot(0) + "btnElement");
        long coin = profile.dataPlayer.coin;
        DataJob next = Data.listJobs[profile.dataPlayer.listCurrentIndexJob[0]];
        // The next job is completed while the slot is still waiting.
        profile.UpdateQuantityJob((int)next.targetJob, next.request);
        UnityEngine.Object.FindObjectOfType<JobController>().ClaimJobReward(0);
        Assert.Equal(coin, profile.dataPlayer.coin);
        // The claim during the wait pays nothing, and the slot keeps the same job object.
        Assert.Same(next, Data.listJobs[profile.dataPlayer.listCurrentIndexJob[0]]);
    }

    [Fact]
    public void Missions_StayLockedBelowLevel22()
    {
        UserProfileController profile = Boot();
        // Level 1 plus 20 gives 21, one below the unlock level.
        profile.UpdateLevel(20);
        profile = StartAgain();
        Assert.False(profile.dataPlayer.isActiveMission);
        Assert.DoesNotContain("TutMission(Clone)", Commands.Show());
        Do("tap " + Lobby + "btnGoToMission");
        string panel = Commands.Show();
        // The locked text is the localized string filled in with the level 22.
        Assert.Contains(Jobs + "Mission/txtContent: " + string.Format(Localization.Get("job_lb_mission_lock_level"), 22), panel);
        Assert.DoesNotContain(Jobs + "Mission/btnClaim", panel);
    }

    [Fact]
    public void Leaderboard_DoesNotMoveBeforeItsInterval()
    {
        Boot();
        // Starting again at once is before the leaderboard's due time, so no rival moves.
        UserProfileController profile = StartAgain();
        Assert.DoesNotContain(profile.dataPlayer.listRivalData, r => r.ScoreChange > 0);
    }
}
