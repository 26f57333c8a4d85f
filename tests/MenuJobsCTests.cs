// The menu jobs around a run (shared/JOBS.md M25, M26, M28, M30, M31, M32) as a player runs them:
// the lobby's Play and its fuel, the level-up panels, the first-time tutorial, and what the menu
// shows after a run.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The ResultCollection and RivalSpawner singletons outlive a test, so they are cleared around each
/// one; without this, totals or passed rivals from one test would appear in the next result panel.
/// </summary>
public class MenuJobsCTests : GameTest, IDisposable
{
    const string PopUp = "DataController(Clone)/CanvasGlobal/popUp/";

    public MenuJobsCTests()
    {
        ResultCollection.Instance.Reset();
    }

    /// <summary>
    /// Hides the base Dispose; it clears the run totals and the passed rivals before the base
    /// teardown.
    /// </summary>
    public new void Dispose()
    {
        ResultCollection.Instance.Reset();
        RivalSpawner.Instance.listRivalPass.Clear();
        base.Dispose();
    }

    static string Shown()
    {
        return Commands.Show();
    }

    // The menu after a run: the run's end (UIScenePlayView.EndGame, when the run is on) leaves its totals in
    // ResultCollection and loads the menu.
    void BackFromARun(int coins, int gems, int exp, int rivalsPassed = 0)
    {
        // The totals are added before the ending so that both paths below see them.
        ResultCollection result = ResultCollection.Instance;
        result.AddMoney(coins);
        result.AddGem(gems);
        result.AddXp(exp);
        UIScenePlayView run = UnityEngine.Object.FindObjectOfType<UIScenePlayView>();
        // If a run scene is loaded, its own EndGame ends the run; otherwise the else branch stands
        // in for what EndGame leaves behind: the result flag, the passed rivals and the menu scene
        // load.
        if (run != null)
            run.EndGame();
        else
        {
            result.isHasResult = true;
            // The rival list is built and the passed list emptied first, so only the rivals marked
            // below count.
            RivalSpawner.Instance.InitListRival();
            RivalSpawner.Instance.listRivalPass.Clear();
            for (int i = 0; i < rivalsPassed; i++)
                RivalSpawner.Instance.PastRival(RivalSpawner.Instance.listRival[RivalSpawner.Instance.listRival.Count - 1 - i]);
            SceneManager.LoadScene(MenuScene.Name);
        }
        // Runs the engine on so the loaded menu and its result panel exist before the caller reads
        // the screen.
        Engine.Run(1);
    }

    // The lobby's Play loads the run (its own jobs are the run's tests); then its end brings the menu back.
    void ToTheRun()
    {
        // Steps up to 1200 frames (20 seconds at 60 frames per second) until the run scene is
        // active; the assert below fails if it never loads.
        for (int frame = 0; frame < 60 * 20 && SceneManager.GetActiveScene().name != RunScene.Name; frame++)
            Engine.Step();
        Assert.Equal(RunScene.Name, SceneManager.GetActiveScene().name);
        // Clears the log so later log checks see only text from after the run loaded.
        log.GetStringBuilder().Clear();
    }

    // ---- M26 Fuel

    [Fact]
    public void M26_PlayCostsOneFuelAndOneComesBackEveryHalfHourWithACountdown()
    {
        UserProfileController profile = Boot();
        // Fuel starts at 6, so removing 4 leaves 2, shown as 2/5; the regen countdown starts, and
        // after two seconds it reads 29m5x, a 30-minute period.
        profile.UpdateFuel(-4);
        Do("wait 2");
        string bar = Shown();
        Assert.Contains(Menu + "Upper/FUEL: 2/5", bar);
        Assert.Contains(Menu + "txtCounterTime: 29m5", bar);
        Do("tap " + Lobby + "btnPlay");
        Assert.Equal(1, profile.dataPlayer.fuel);
        // Play takes one fuel both in memory and in the saved prefs.
        Assert.Equal(1, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.FUEL));

        // Half an hour later, as the regen counter stores its due time.
        Restart();
        // A due time 10 seconds past makes the next boot add one fuel, 1 becoming 2, and a fresh
        // countdown near 29 minutes starts.
        PlayerPrefs.SetString("KEY_REGEN_ENERGY", DateTime.Now.AddSeconds(-10).ToBinary().ToString());
        profile = Boot();
        Assert.Equal(2, profile.dataPlayer.fuel);
        Do("wait 2");
        // The screen and log are passed as the failure message so a miss shows both.
        Assert.True(Shown().Contains(Menu + "txtCounterTime: 29m"), Shown() + log);
    }

    // ---- M28 Level up

    [Fact]
    public void M28_ExpRaisesTheLevelAndThePanelGivesItsRewardAndAnnouncesTheNewCar()
    {
        UserProfileController profile = Boot();
        // Entry 1 holds level 2's requirement; adding exactly that much raises level 1 to 2, and
        // the coins, starting at 0, equal the reward quantity for that level.
        UserExp level2 = DataController.instance.dataInput.listUserExps[1];
        profile.UpdateExp(level2.expRequire);
        Assert.Equal(2, profile.dataPlayer.level);
        Do("wait 2");
        Assert.Contains(Panels + "LevelUp(Clone)/txtlevelShow: 2", Shown());
        Assert.Equal(level2.GetAvailableReward().quantity, profile.dataPlayer.coin);
        Do("tap " + Panels + "LevelUp(Clone)/closeBtn");
        // Closing the level-up panel leads to the new-car announcement one second later.
        Do("wait 1");
        Assert.True(Shown().Contains(Panels + "UnlockNewCar(Clone)/txtNameCar: Desert Hawk"), Shown() + log);
        Do("tap " + Panels + "UnlockNewCar(Clone)/btnNext");
        Assert.DoesNotContain("UnlockNewCar(Clone)", Shown());
    }

    // ---- M31 First-time tutorial

    [Fact]
    public void M31_AFreshInstallIsLedThroughPlayTheGarageTheMapAndTheCrew()
    {
        // Boot(false) starts with the first-time tutorial not done.
        UserProfileController profile = Boot(false);
        Do("wait 1");
        Do("tap " + Panels + "TutFirstTime(Clone)/btnNextTalk");
        Do("wait 1");
        Assert.Contains(Panels + "TutFirstTime(Clone)/txtTalkContent: Tap Play", Shown());
        Assert.Contains("[" + Lobby + "btnPlay]", Shown());
        Do("tap " + Lobby + "btnPlay");
        ToTheRun();
        // The run gives 100 coins and 10 exp; the level check after the banner shows that 10 exp
        // takes a fresh player to level 2.
        BackFromARun(100, 0, 10);
        Do("wait 5");
        Do("tap " + Panels + "TutBanner(Clone)/btnClose");
        Assert.Equal(2, profile.dataPlayer.level);
        Do("wait 1");
        Do("tap " + Panels + "VideoOffer2(Clone)/closeBtn");
        Do("wait 3");
        Assert.Contains(Panels + "TutSecond(Clone)/txtTalkContent: What a first run!", Shown());
        Do("tap " + Panels + "TutSecond(Clone)/btnNextTalk");
        Do("tap " + Lobby + "btnGoToUpgrade");
        Do("wait 1");
        Do("tap " + Panels + "Garage(Clone)/upgradePanel/objPanelUpgrade/upgradeParent/SIDE_GUN/btnUpgrade");
        Assert.Equal(1, profile.GetDataVehicle(10).levelExtraGun);
        // Back leaves the garage, and the lobby then shows the next tutorial talk.
        Do("back");
        Do("wait 1");
        Assert.Contains(Panels + "TutSecondPartTwo(Clone)/txtTalkContent: Side guns ready!", Shown());
        Do("tap " + Panels + "TutSecondPartTwo(Clone)/btnNextTalk");
        Do("tap " + Lobby + "btnGoToMap");
        Do("wait 1");
        // The map's back button is off during the tutorial, so its tutorial button is the only way
        // on.
        Assert.Contains("[" + Panels + "Map(Clone)/btnBack] (off)", Shown());
        Do("tap " + Panels + "Map(Clone)/btnClickTut");
        ToTheRun();
        BackFromARun(100, 0, 10);
        Do("wait 5");
        Do("tap " + Panels + "Result(Clone)/analyticPanel/analyticViewer/btnProcess");
        Do("wait 1");
        Assert.Contains(Panels + "TutThird(Clone)/txtTalkContent: You made it through the boss road!", Shown());
        Do("tap " + Panels + "TutThird(Clone)/btnNextTalk");
        Do("tap " + Menu + "Lower/TabView/tabParent/Tab(Clone)[1]/btnClicker");
        Do("tap " + Menu + "Main/Tabs/Content/Crew/btnOpenDroneChest");
        Assert.Single(profile.dataPlayer.listDroneInventory);
        // The crew step gives one drone and ends the tutorial, with its progress counter at 7.
        Assert.False(MainMenuTutorialManager.IsFirstTimeTutorial);
        Assert.Equal(7, MainMenuTutorialManager.TutorialProcess);
    }

    // ---- M32 Run result

    [Fact]
    public void M32_TheResultAddsCoinsX2AndGemsFillsTheExpWithALevelUpAndShowsTheRivalsPassedAndThePiggy()
    {
        UserProfileController profile = Boot();
        profile.UpdateX2CoinPack();
        // UpdateLevel(2) moves level 1 to 3, and entry 3 is level 4's requirement, so the run's
        // exp takes the player to exactly level 4.
        profile.UpdateLevel(2);
        int exp = DataController.instance.dataInput.listUserExps[3].expRequire;
        // One rival passed; its name must appear in the result, and the x2 pack doubles 150 coins
        // to 300.
        BackFromARun(150, 3, exp, 1);
        string result = Shown();
        Assert.Contains(Panels + "Result(Clone)/ProcessPanel/progessEndGameView/txtCash: 150 x 2 = 300", result);
        Assert.Contains(Panels + "Result(Clone)/ProcessPanel/progessEndGameView/txtDiamond: 3", result);
        Assert.Contains(Panels + "Result(Clone)/ProcessPanel/progessEndGameView/txtRivalName: " + RivalSpawner.Instance.listRivalPass[0].Name, result);
        Assert.Equal(300, profile.dataPlayer.coin);
        Assert.Equal(3, profile.dataPlayer.diamond);
        Do("wait 6");
        Assert.Equal(4, profile.dataPlayer.level);
        // After six seconds of the bar filling, the test requires the leftover exp to equal the
        // boss data's rival-pass exp.
        Assert.Equal(DataController.instance.UserProfile.levelBossData.expRivalPass, profile.dataPlayer.exp);
        Do("tap " + Panels + "Result(Clone)/analyticPanel/analyticViewer/btnProcess");
        Do("wait 1");
        Assert.Contains(Panels + "Result(Clone)/piggyPage/valueReward_Text: 50", Shown());
        Do("tap " + Panels + "Result(Clone)/analyticPanel/analyticViewer/btnProcess");
        Do("wait 1");
        Assert.DoesNotContain("Result(Clone)", Shown());
        // The video offer must be closed before the level-up panel for level 4 appears.
        Do("tap " + Panels + "VideoOffer2(Clone)/closeBtn");
        Do("wait 1");
        Assert.Contains(Panels + "LevelUp(Clone)/txtlevelShow: 4", Shown());
    }

    // ---- M25 Video-reward offers, M30 Buy-car and 3-drone popups

    [Fact]
    public void M25_AfterARunTheGemOfferOpensAndTheWatchedAdGivesItsGems()
    {
        UserProfileController profile = Boot();
        BackFromARun(10, 0, 1);
        // Skipped while the exp bar fills: the run's exp is still saved.
        Do("tap " + Panels + "Result(Clone)/ProcessPanel/progessEndGameView/btnSkip");
        Assert.Equal(1, profile.dataPlayer.exp);
        Do("wait 3");
        Do("tap " + Panels + "Result(Clone)/analyticPanel/analyticViewer/btnProcess");
        string offer = Shown();
        Assert.Contains(Panels + "VideoOffer2(Clone)/txtDescription: Watch a video to get gems", offer);
        Do("tap " + Panels + "VideoOffer2(Clone)/btn_WatchAds");
        // Watching pays 5 gems from 0; two seconds later the offer has closed.
        Assert.Equal(5, profile.dataPlayer.diamond);
        Do("wait 2");
        Assert.DoesNotContain("VideoOffer2(Clone)", Shown());
    }

    [Fact]
    public void M30_AfterTheFirstBossRunTheBuyCarPopUpGoesToTheStoreWhichRefuses()
    {
        UserProfileController profile = Boot();
        // UpdateLevelBoss before the run makes the result lead, on back, to the buy-car popup.
        profile.UpdateLevelBoss();
        BackFromARun(10, 0, 1);
        Do("wait 3");
        Do("tap " + Panels + "Result(Clone)/analyticPanel/analyticViewer/btnProcess");
        Do("back");
        Assert.Contains(Panels + "PopUpBuyCar(Clone)/txtPrice: $ 4.99", Shown());
        Do("tap " + Panels + "PopUpBuyCar(Clone)/btnBuy");
        // The test store refuses, so the car stays locked and the popup keeps its buy button; a
        // second back closes it and leaves a lobby slider button to reopen it.
        Assert.False(profile.IsThisCarUnlock((int)ShopItemId.CAR_BOSS_GUN));
        Assert.Contains("[" + Panels + "PopUpBuyCar(Clone)/btnBuy]", Shown());
        Do("back");
        Assert.Contains("[" + Lobby + "Slider/elementPopUpNewCar/btnOpenPopUpNewCar]", Shown());
    }

    [Fact]
    public void M30_ASecondDroneFromTheBoxOffersTheThreeDronePackWhichTheStoreRefuses()
    {
        UserProfileController profile = Boot();
        profile.UpdateGoldCash(100);
        Do("tap " + Menu + "Lower/TabView/tabParent/Tab(Clone)[1]/btnClicker");
        Do("tap " + Menu + "Main/Tabs/Content/Crew/btnOpenDroneChest");
        Do("tap " + Panels + "OpenChest(Clone)/closeBtn");
        Do("tap " + Menu + "Main/Tabs/Content/Crew/btnOpenDroneChest");
        // Two drones are needed for the pack offer.
        Assert.Equal(2, profile.dataPlayer.listDroneInventory.Count);
        Do("tap " + Panels + "OpenChest(Clone)/closeBtn");
        // The second drone also opens the rating panel (see M29), which is closed before the
        // 3-drone popup shows.
        Do("tap " + Panels + "RateGame(Clone)/closeBtn");
        Assert.Contains(Panels + "PopUp3Drone(Clone)/txtPrice: $ 4.99", Shown());
        Do("tap " + Panels + "PopUp3Drone(Clone)/btnBuy");
        Assert.False(profile.dataPlayer.isBought3DronePack);
        Assert.Contains("[" + Panels + "PopUp3Drone(Clone)/btnBuy]", Shown());
    }

    // ---- The branches these rest on

    [Fact]
    public void NoFuelLeftPlayAsksToBuyAndYesGoesToTheShop()
    {
        UserProfileController profile = Boot();
        // Removes exactly the current fuel, so it reaches 0 whatever the starting count.
        profile.UpdateFuel(-profile.dataPlayer.fuel);
        Do("tap " + Lobby + "btnPlay");
        Assert.Contains(PopUp + "content: Out of fuel. Buy more in the shop?", Shown());
        Assert.Equal(0, profile.dataPlayer.fuel);
        Do("tap " + PopUp + "yesBtn");
        // Yes switches to the Shop tab within the menu scene rather than loading another scene.
        Do("wait 6");
        Assert.Equal(MenuScene.Name, SceneManager.GetActiveScene().name);
        Assert.Contains(Menu + "Main/Tabs/Content/Shop/", Shown());
    }

    [Fact]
    public void FuelComesBackOnlyUpToTheMaxAndTheCountdownStops()
    {
        UserProfileController profile = Boot();
        profile.UpdateFuel(-2);
        Restart();
        // A due time two hours back covers four 30-minute periods, more than the 2 fuel missing,
        // so fuel stops at fuelMax and the countdown goes away.
        PlayerPrefs.SetString("KEY_REGEN_ENERGY", DateTime.Now.AddHours(-2).ToBinary().ToString());
        profile = Boot();
        Do("wait 2");
        Assert.Equal(profile.dataPlayer.fuelMax, profile.dataPlayer.fuel);
        Assert.DoesNotContain("txtCounterTime", Shown());
    }

    [Fact]
    public void AtTheMaxLevelExpRaisesNoLevel()
    {
        UserProfileController profile = Boot();
        int max = DataController.instance.dataInput.listUserExps.Count;
        // From level 1, adding max - 1 reaches the last listed level, so even a huge exp gain
        // raises nothing and opens no panel.
        profile.UpdateLevel(max - 1);
        profile.UpdateExp(100000);
        Do("wait 2");
        Assert.Equal(max, profile.dataPlayer.level);
        Assert.DoesNotContain("LevelUp(Clone)", Shown());
    }

    [Fact]
    public void Level15AnnouncesTheFeverAndLevel22StartsTheMissions()
    {
        UserProfileController profile = Boot();
        profile.UpdateLevel(13);
        // Level 1 plus 13 is 14, and entry 14 is level 15's requirement; reaching 15 also grants
        // one FEVER_1 item.
        profile.UpdateExp(DataController.instance.dataInput.listUserExps[14].expRequire);
        Do("wait 2");
        Assert.Contains(Panels + "LevelUp(Clone)/txtlevelShow: 15", Shown());
        Assert.Equal(1, PlayerPrefs.GetInt("quantityItem" + (int)IdPickUp.FEVER_1));
        Do("tap " + Panels + "LevelUp(Clone)/closeBtn");
        Do("wait 1");
        Assert.Contains(Panels + "UnlockFever(Clone)/txtTittle: " + DataController.instance.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.FEVER_1]].nameItem, Shown());
        Do("tap " + Panels + "UnlockFever(Clone)/btnNext");
        // From 15, adding 6 gives 21, and entry 21's requirement raises the level to 22, which
        // turns the missions on.
        profile.UpdateLevel(6);
        profile.UpdateExp(DataController.instance.dataInput.listUserExps[21].expRequire);
        Do("wait 2");
        Assert.True(profile.dataPlayer.isActiveMission);
    }

    [Fact]
    public void TwoDaysAwayBringsTheWelcomeBackOffer()
    {
        Boot();
        // A last-out day three days back brings both the check-in and the welcome-back offer,
        // which shows once the check-in is closed.
        PlayerPrefManager.DayNearestOutGame = DateTime.Now.AddDays(-3);
        Restart();
        UserProfileController profile = Boot();
        Do("tap " + Panels + "DailyCheckIn(Clone)/closeBtn");
        Assert.Contains(Panels + "VideoOffer4(Clone)/txtDescription: Welcome back! Watch a video for a gift", Shown());
        Do("tap " + Panels + "VideoOffer4(Clone)/btn_WatchAds");
        Assert.Equal(10, profile.dataPlayer.diamond);
        Assert.Equal(10, profile.dataPlayer.goldCash);
        // The watched button takes no more touches.
        commands.Run("tap " + Panels + "VideoOffer4(Clone)/btn_WatchAds");
        Assert.Contains("no button at", said.ToString());
        Assert.Equal(10, profile.dataPlayer.diamond);
    }

    [Fact]
    public void AnOfferShownItsTimesGivesWayToTheNext()
    {
        UserProfileController profile = Boot();
        profile.UpdateLevel(VideoRewardOffer3.LEVEL_EXP_CAN_SHOW);
        // The offer at index 1 has already been shown its maximum number of times, so the result
        // passes over it to VideoOffer3; watching adds 200 coins to the run's 10.
        DataController.instance.dataInput.listDataReward[1].CountShowPopUp = DataConfig.MAXPUSH;
        BackFromARun(10, 0, 1);
        Do("wait 3");
        Do("tap " + Panels + "Result(Clone)/analyticPanel/analyticViewer/btnProcess");
        Do("wait 1");
        Do("tap " + Panels + "Result(Clone)/analyticPanel/analyticViewer/btnProcess");
        Assert.Contains(Panels + "VideoOffer3(Clone)/txtDescription: Watch a video to refuel", Shown());
        Do("tap " + Panels + "VideoOffer3(Clone)/btn_WatchAds");
        Assert.Equal(10 + 200, profile.dataPlayer.coin);
    }

    [Fact]
    public void TheRefuelOfferWaitsForPlayersAboveLevel15()
    {
        // Here UpdateLevel(1) stays below the level VideoOffer3 needs, so with index 1 also used
        // up, the result closes with no offer.
        Boot().UpdateLevel(1);
        DataController.instance.dataInput.listDataReward[1].CountShowPopUp = DataConfig.MAXPUSH;
        BackFromARun(10, 0, 1);
        Do("wait 3");
        Do("tap " + Panels + "Result(Clone)/analyticPanel/analyticViewer/btnProcess");
        Assert.DoesNotContain("Result(Clone)", Shown());
        Assert.DoesNotContain("VideoOffer3(Clone)", Shown());
    }
}
