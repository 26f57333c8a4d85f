// The main-menu jobs (shared/JOBS.md M1-M34) as a player runs them: taps on "00 MainMenu", the back key, waiting.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Path prefix of the garage panel that the lobby's upgrade button opens; the garage tests
    /// append a child to it, as in Garage + "btnGoNext".
    /// </summary>
    const string Garage = Panels + "Garage(Clone)/";

    /// <summary>
    /// Builds the clicker path of one lower-bar tab, the bracketed index picking among the
    /// same-named Tab(Clone) entries: the tests use 0 for the Lab, 1 for the Crew, 2 for the lobby,
    /// 3 for the Ranking and 4 for the Shop.
    /// </summary>
    static string Tab(int index)
    {
        return Menu + "Lower/TabView/tabParent/Tab(Clone)[" + index + "]/btnClicker";
    }

    /// <summary>
    /// The game runs through RunMain with no Boot first, so the profile checked is the one a first
    /// install creates; car 10 is the starting car that later tests upgrade and customise.
    /// </summary>
    [Fact]
    public void M1_AFirstInstallBootsToTheLobbyWithTheDefaultProfileAndTheTutorial()
    {
        // The first typed command sees the lobby.
        string screen = RunMain("show\n");
        UserProfileController profile = DataController.instance.UserProfile;
        Assert.Equal(MenuScene.Name, ResultCollection.Instance.currentScene);
        Assert.Equal(1, profile.dataPlayer.level);
        // The default fuel is 6; M5 subtracts 2 from it and expects the bar to read 4/5.
        Assert.Equal(6, profile.dataPlayer.fuel);
        Assert.Equal("ROOKIE", profile.dataPlayer.nameUser);
        Assert.True(profile.IsThisCarUnlock(10));
        Assert.Contains(Menu + "Upper/NAME: ROOKIE", screen);
        Assert.Contains("[" + Panels + "TutFirstTime(Clone)/btnNextTalk]", screen);
    }

    [Fact]
    public void M3_TheTabsShowLabCrewLobbyRankingAndShopAndGoToShopOpensTheShop()
    {
        Boot();
        Assert.Contains("[" + Lobby + "btnPlay]", Commands.Show());
        Do("tap " + Tab(0));
        Assert.Contains(Menu + "Main/Tabs/Content/Lab/", Commands.Show());
        // Only the selected tab's page is listed: with the Lab open, nothing under the lobby's
        // path shows.
        Assert.DoesNotContain(Lobby, Commands.Show());
        Do("tap " + Tab(1));
        Assert.Contains("[" + Menu + "Main/Tabs/Content/Crew/btnOpenDroneChest]", Commands.Show());
        Do("tap " + Tab(3));
        Assert.Contains(Menu + "Main/Tabs/Content/Ranking/transfParentRanking/PlayerRankingElement/txtName: ROOKIE", Commands.Show());
        // The shop is reached through the upper bar's shortcut, so the test returns to the lobby
        // tab first; while the shop shows, the shortcut itself is listed as off.
        Do("tap " + Tab(2));
        Do("tap " + Menu + "Upper/GoToShop/btnGotoShop");
        string shop = Commands.Show();
        Assert.Contains(Menu + "Main/Tabs/Content/Shop/", shop);
        Assert.Contains("[" + Menu + "Upper/GoToShop/btnGotoShop] (off)", shop);
        // No finger reaches the lobby's page while the shop's shows.
        commands.Run("tap " + Lobby + "btnGoToUpgrade");
        Assert.Contains("no button at", said.ToString());
        Assert.DoesNotContain("Garage(Clone)", Commands.Show());
    }

    [Fact]
    public void M4_TheBackKeyAsksToQuitStayClosesItLeaveQuits()
    {
        Boot();
        Do("back");
        Assert.Contains(Panels + "Quit(Clone)/txtContent: Do you want to leave the game?", Commands.Show());
        // Closing the dialog removes it and leaves the lobby playable, so a second back is needed
        // to reopen it before leaving.
        Do("tap " + Panels + "Quit(Clone)/closeBtn");
        Assert.DoesNotContain("Quit(Clone)", Commands.Show());
        Assert.Contains("[" + Lobby + "btnPlay]", Commands.Show());
        Do("back");
        Do("tap " + Panels + "Quit(Clone)/btnLeave");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void M6_ShowingAnOwnedCarInTheGarageSelectsItAndTheLobbyRedrawsIt()
    {
        UserProfileController profile = Boot();
        // Car 11 is unlocked so the car after the starting one is owned: stepping onto an owned
        // car selects it, while stepping onto the locked car after it leaves the selection at 11.
        profile.UnlockACar(11);
        Do("tap " + Lobby + "btnGoToUpgrade");
        Assert.Contains(Garage + "txtCurrentCar: Rookie Racer", Commands.Show());
        Do("tap " + Garage + "btnGoNext");
        Assert.Contains(Garage + "txtCurrentCar: Desert Hawk", Commands.Show());
        Assert.Equal(11, profile.dataPlayer.idVehicleSelect);
        // HASH_ID_VEHICLE turns the car id into its index in the resource lists; the lobby's Spine
        // car must now use car 11's skeleton asset.
        Assert.Equal(DataController.instance.dataResource.listCarUIAnim[DataConfig.HASH_ID_VEHICLE[11]],
            Find(Lobby + "skeletonCarUI").GetComponent<Spine.Unity.SkeletonGraphic>().skeletonDataAsset);
        Do("tap " + Garage + "btnGoNext");
        Assert.Contains("[" + Garage + "lockedPanel/btnUnlock] (off)", Commands.Show());
        Assert.Equal(11, profile.dataPlayer.idVehicleSelect);
    }

    [Fact]
    public void M8_ArmorUpgradesForCoinsAndTooFewCoinsOffersAnExchange()
    {
        UserProfileController profile = Boot();
        // Vehicle data 0 holds the starting car's armor prices, indexed by its current level: at
        // level 2 the price is quantityCoinUpgradeArmor[2].
        int price = DataController.instance.dataInput.listDataVehicle[0].quantityCoinUpgradeArmor[profile.GetDataVehicle(10).levelAmor];
        int level = profile.GetDataVehicle(10).levelAmor;
        // Exactly the price is added, so one upgrade spends every coin and the second tap finds
        // none.
        profile.UpdateCoin(price);
        Do("tap " + Lobby + "btnGoToUpgrade");
        Do("tap " + Garage + "upgradePanel/objPanelUpgrade/upgradeParent/ARMOR/btnUpgrade");
        Assert.Equal(level + 1, profile.GetDataVehicle(10).levelAmor);
        Assert.Equal(0, profile.dataPlayer.coin);
        Assert.Contains(Menu + "Upper/COIN: 0", Commands.Show());
        Do("tap " + Garage + "upgradePanel/objPanelUpgrade/upgradeParent/ARMOR/btnUpgrade");
        // With zero coins the level stays put and the global popup reports the shortfall.
        Assert.Equal(level + 1, profile.GetDataVehicle(10).levelAmor);
        Assert.Contains("DataController(Clone)/CanvasGlobal/popUp/content: Not enough gold!", Commands.Show());
    }

    [Fact]
    public void M7_ACarBuysWithGemsAndTooFewGemsAskToGoToTheShop()
    {
        UserProfileController profile = Boot();
        ShopDataVehicle car = DataController.instance.dataInput.listDataVehicle[1];
        // UpdateLevel takes a change, not a target: a level-1 player and a car unlocking at level
        // 5 give UpdateLevel(4), so the level equals the car's levelUnlock.
        profile.UpdateLevel(car.levelUnlock - profile.dataPlayer.level);
        Do("tap " + Lobby + "btnGoToUpgrade");
        Do("tap " + Garage + "btnGoNext");
        // With no gems the unlock tap buys nothing and raises the popup whose yes button opens the
        // shop.
        Do("tap " + Garage + "lockedPanel/btnUnlock");
        Assert.False(profile.IsThisCarUnlock(car.id));
        Do("tap DataController(Clone)/CanvasGlobal/popUp/yesBtn");
        Assert.Contains(Menu + "Main/Tabs/Content/Shop/", Commands.Show());
        // Exactly the car's gem price, so the purchase leaves 0 gems.
        profile.UpdateDiamond(car.PriceCarGem);
        Do("tap " + Tab(2));
        // No btnGoNext after reopening: the test expects the garage to come back on the car it
        // last showed.
        Do("tap " + Lobby + "btnGoToUpgrade");
        Do("tap " + Garage + "lockedPanel/btnUnlock");
        Assert.True(profile.IsThisCarUnlock(car.id));
        Assert.Equal(0, profile.dataPlayer.diamond);
        Assert.Equal(car.id, profile.dataPlayer.idVehicleSelect);
    }

    [Fact]
    public void M9_AGunSetBuysWithGemsAndIsChosen()
    {
        UserProfileController profile = Boot();
        // Set 1 is bought with its exact gem price; its element index, list index and IndexGunSet
        // value coincide, which the casts below rely on.
        ShopDataGunSet gunSet = DataController.instance.dataInput.listDataGunSet[1];
        profile.UpdateDiamond(gunSet.priceDiamond);
        Do("tap " + Lobby + "btnGoToUpgrade");
        Do("tap " + Garage + "canvasTogglePanel/tglCustomize");
        Do("tap " + Garage + "upgradePanel/objPanelCustomize/transfParentGunSet/GunSetElement(Clone)[1]/btnUpgrade");
        Assert.True(profile.IsThisGunSetUnlocked(gunSet.id));
        Assert.Equal(0, profile.dataPlayer.diamond);
        Assert.Equal((IndexGunSet)1, profile.GetDataVehicle(10).indexGunAdvance);
        Do("tap " + Garage + "upgradePanel/objPanelCustomize/transfParentGunSet/GunSetElement(Clone)[0]/btnChoose");
        Assert.Equal((IndexGunSet)0, profile.GetDataVehicle(10).indexGunAdvance);
    }

    [Fact]
    public void M9_ALockedStoreGunSetShowsItsDemoCarFiringItAndItsPriceAndTheStoreRefuses()
    {
        UserProfileController profile = Boot();
        // The AOE set is read by its IndexGunSet value; its element, [2], is not owned, so
        // choosing it opens the demo with its store price instead of equipping it.
        ShopDataGunSet gunSet = DataController.instance.dataInput.listDataGunSet[(int)IndexGunSet.AOE];
        Do("tap " + Lobby + "btnGoToUpgrade");
        Do("tap " + Garage + "canvasTogglePanel/tglCustomize");
        Do("tap " + Garage + "upgradePanel/objPanelCustomize/transfParentGunSet/GunSetElement(Clone)[2]/btnChoose");
        Assert.Contains(Garage + "showGunDemo/txtPrice: $ 2.99", Commands.Show());
        // Ten seconds let the demo car fire, leaving its ShipBullet and the set's AoeBullet
        // objects in the scene.
        Do("wait 10");
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<ShipBullet>());
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<AoeBullet>());
        Do("tap " + Garage + "showGunDemo/btnBuy");
        // The store purchase is logged as failed, so the set stays locked.
        Assert.Contains("AppStore: Purchase gunpack02 -> failed (unpaid)", log.ToString());
        Assert.False(profile.IsThisGunSetUnlocked(gunSet.id));
        // Exiting must tear the whole demo down: its panel, its vehicle controllers and its
        // CamShip cameras.
        Do("tap " + Garage + "showGunDemo/btnExit");
        Assert.DoesNotContain("showGunDemo", Commands.Show());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<AbsVehicleDemoController>());
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Camera>(), camera => camera.name.StartsWith("CamShip"));
        // The homing set's rockets seek the demo's own targets.
        Do("tap " + Garage + "upgradePanel/objPanelCustomize/transfParentGunSet/GunSetElement(Clone)[3]/btnChoose");
        Do("wait 10");
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<UbhBullet>(), bullet => bullet.name.Contains("Homing"));
    }

    [Fact]
    public void M10_ASkinBuysWithGemsAndAnOwnedOneIsChosen()
    {
        UserProfileController profile = Boot();
        // Exactly vehicle data 0's gem price for skin 1, so buying it leaves 0 gems; a bought skin
        // is also put on at once.
        profile.UpdateDiamond(DataController.instance.dataInput.listDataVehicle[0].listQuantityGemUnlockSkin[1]);
        Do("tap " + Lobby + "btnGoToUpgrade");
        Do("tap " + Garage + "canvasTogglePanel/tglCustomize");
        Do("tap " + Garage + "upgradePanel/objPanelCustomize/transfParentSkinSet/SkinElement(Clone)[1]/btnUpgrade");
        Assert.True(profile.GetDataVehicle(10).listStateUnlockSkin[1]);
        Assert.Equal(1, profile.GetDataVehicle(10).currentSkin);
        Assert.Equal(0, profile.dataPlayer.diamond);
        Do("tap " + Garage + "upgradePanel/objPanelCustomize/transfParentSkinSet/SkinElement(Clone)[0]/btnChoose");
        Assert.Equal(0, profile.GetDataVehicle(10).currentSkin);
    }

    [Fact]
    public void M11_M12_FiftyGearsOpenADroneBoxAndCoinsUpgradeTheDrone()
    {
        UserProfileController profile = Boot();
        // Fifty gears pay for exactly one drone box, as the zero gear count after the tap shows.
        profile.UpdateGoldCash(50);
        Do("tap " + Tab(1));
        Do("tap " + Menu + "Main/Tabs/Content/Crew/btnOpenDroneChest");
        Assert.Equal(0, profile.dataPlayer.goldCash);
        Assert.Single(profile.dataPlayer.listDroneInventory);
        // The box opens on its animation's event and names the drone; "next" shows its card.
        Assert.Contains(Panels + "OpenChest(Clone)/objectOpenning/txtNameDronerUnlock: New drone!", Commands.Show());
        Assert.DoesNotContain("txtNameDronerAfterUnlock", Commands.Show());
        // Three seconds let the animation reach its event; idDroneOpenned then gives the drone
        // whose name the label must show.
        Do("tap " + Panels + "OpenChest(Clone)/btnOpenChest");
        Do("wait 3");
        string name = DataController.instance.dataInput.listDataDrone.Find(d => d.id == ResultCollection.Instance.idDroneOpenned).nameItem;
        Assert.Contains(Panels + "OpenChest(Clone)/objectOpenning/txtNameDronerUnlock: " + name, Commands.Show());
        Assert.NotNull(Find(Panels + "OpenChest(Clone)/objCloser"));
        Assert.NotNull(Find(Panels + "OpenChest(Clone)/objectOpenDroneFx"));
        Do("tap " + Panels + "OpenChest(Clone)/btnGoNextScreen");
        Assert.Contains(Panels + "OpenChest(Clone)/objectAfterOpenning/txtNameDronerAfterUnlock: ", Commands.Show());
        // Back closes the chest panel; with no gears left the second box only raises the popup,
        // declined with no.
        Do("back");
        Do("tap " + Menu + "Main/Tabs/Content/Crew/btnOpenDroneChest");
        Assert.Contains("DataController(Clone)/CanvasGlobal/popUp/content: Not enough gears", Commands.Show());
        Do("tap DataController(Clone)/CanvasGlobal/popUp/noBtn");

        int id = ResultCollection.Instance.idDroneOpenned;
        ShopDataDrone drone = DataController.instance.dataInput.listDataDrone.Find(d => d.id == id);
        // The upgrade price is indexed by the drone's current level, and exactly that many coins
        // are given.
        long price = drone.quantityCoinUpgrade[profile.GetDataDrone(id).level];
        profile.UpdateCoin(price);
        Do("tap " + Menu + "Main/Tabs/Content/Crew/transParentElement/CrewElement(Clone)[0]/btnSelection");
        Do("tap " + Menu + "Main/Tabs/Content/Crew/transParentElement/CrewElement(Clone)[0]/btnUpgrade");
        Assert.Equal(0, profile.dataPlayer.coin);
        // The new level is also written to PlayerPrefs under "levelDrone" plus the id, so both
        // must agree.
        Assert.Equal(PlayerPrefs.GetInt("levelDrone" + id), profile.GetDataDrone(id).level);

        // The second box, with every other drone at its top rank: it ranks up the one left.
        foreach (ShopDataDrone other in DataController.instance.dataInput.listDataDrone.FindAll(d => d.id != id))
        {
            profile.UnlockNewDrone(other.id);
            profile.UpdateRankDrone(other.id, other.maxRank);
        }
        profile.UpdateGoldCash(50);
        Do("tap " + Menu + "Main/Tabs/Content/Crew/btnOpenDroneChest");
        // Only the drone from the first box can still rank up, so the second box raises its
        // rankMax, to 2.
        Assert.Equal(2, profile.GetDataDrone(id).rankMax);
    }

    [Fact]
    public void M13_APickupUpgradesForCoinsInTheLab()
    {
        UserProfileController profile = Boot();
        ShopDataPickUp pickUp = DataController.instance.dataInput.listDataPickUp[0];
        int level = profile.GetDataPickUp(pickUp.id).level;
        // Exactly the price at the pickup's current level; LabElement [0] is listDataPickUp[0], so
        // one upgrade adds 1 level and spends every coin.
        profile.UpdateCoin(pickUp.quanityCoinUpgrade[level]);
        Do("tap " + Tab(0));
        Do("tap " + Menu + "Main/Tabs/Content/Lab/transParentElement/LabElement(Clone)[0]/btnUpgrade");
        Assert.Equal(level + 1, profile.GetDataPickUp(pickUp.id).level);
        Assert.Equal(0, profile.dataPlayer.coin);
    }

    [Fact]
    public void M14_AGemPackBuysItsRewardAndARealMoneyPackGoesToTheStoreWhichRefuses()
    {
        UserProfileController profile = Boot();
        ShopDataBigPack tank = DataController.instance.dataInput.listBigPacks[0];
        int maxFuel = profile.dataPlayer.fuelMax;
        // The first big pack is paid in gems: its GetPriceFloat price, cut to an int, is given
        // exactly, so buying leaves 0 gems and raises fuelMax by GetAmount.
        profile.UpdateDiamond((int)tank.GetPriceFloat());
        Do("tap " + Tab(4));
        string freezer = Menu + "Main/Tabs/Content/Shop/transParentSpecialPack/FreezerPack(Clone)/";
        string shop = Commands.Show();
        Assert.DoesNotContain("txtLimitAmount: -1/-1", shop); // the unlimited pack shows no count
        Assert.Contains(freezer + "txtTittlePack: Freezer Pack", shop);
        Assert.Contains(freezer + "txtAmount: Freezer drone +3 ranks", shop);
        Assert.Contains(freezer + "txtDescription: The Freezer drone helps your car in a run.", shop);
        Assert.Contains(freezer + "txtPriceTMP: $ 2.99", shop);
        Do("tap " + Menu + "Main/Tabs/Content/Shop/transParentBigPack/BigPack(Clone)[0]/btnBuy");
        Assert.Equal(maxFuel + tank.GetAmount(), profile.dataPlayer.fuelMax);
        Assert.Equal(0, profile.dataPlayer.diamond);
        // The second big pack goes to the store, which refuses, so the gems stay at 0.
        Do("tap " + Menu + "Main/Tabs/Content/Shop/transParentBigPack/BigPack(Clone)[1]/btnBuy");
        Assert.Equal(0, profile.dataPlayer.diamond);
    }

    [Fact]
    public void M5_TheTopBarFollowsTheProfile()
    {
        UserProfileController profile = Boot();
        profile.UpdateCoin(1234);
        profile.UpdateGoldCash(7);
        // Fuel starts at 6, so -2 leaves 4, shown over a maximum of 5.
        profile.UpdateFuel(-2);
        // Half the experience needed for the next level shows as 50%: with 200 needed, 100 is
        // added.
        profile.UpdateExp(DataController.instance.GetExpRequireToLevelUp() / 2);
        string bar = Commands.Show();
        Assert.Contains(Menu + "Upper/COIN: " + Utils.RoundBigNumber(1234), bar);
        Assert.Contains(Menu + "Upper/GOLD_CASH: 7", bar);
        Assert.Contains(Menu + "Upper/FUEL: 4/5", bar);
        Assert.Contains(Menu + "Upper/EXP: 50%", bar);
    }

    [Fact]
    public void M5_TheBadgesCountWhatTheCoinsGearsAndGemsAffordAndTheJobsDone()
    {
        UserProfileController profile = Boot();
        // Sixty gears cover one 50-gear drone box, the Crew tab's single badge.
        profile.UpdateGoldCash(60);
        profile.UpdateDiamond(500);
        profile.UpdateCoin(1000);
        // The first current job is filled to its request, so the mission badge counts one job
        // done.
        DataJob job = DataController.instance.dataInput.listJobs[profile.dataPlayer.listCurrentIndexJob[0]];
        profile.UpdateQuantityJob((int)job.targetJob, job.request);
        // The badges are checked on a freshly booted menu, so profile is taken again from the new
        // Boot.
        Restart();
        profile = Boot();
        // The coins buy the car's three upgrades and five pickups' upgrades; the gears a drone box.
        string badges = Commands.Show();
        Assert.Contains(Lobby + "canvasNotify/imgNumberNotify: 3", badges);
        Assert.Contains(Lobby + "canvasMissionNotify/imgNumberMissionNotify: 1", badges);
        Assert.Contains(Menu + "Lower/TabView/tabParent/Tab(Clone)[1]/canvasNotify/imgNumberNoti: 1", badges);
        Assert.Contains(Menu + "Lower/TabView/tabParent/Tab(Clone)[0]/canvasNotify/imgNumberNoti: 5", badges);
        // Spent, the coins afford nothing: the coin counts go at once.
        profile.UpdateCoin(-1000);
        badges = Commands.Show();
        Assert.Contains(Lobby + "canvasNotify/imgNumberNotify: 1", badges);
        Assert.DoesNotContain("Tab(Clone)[0]/canvasNotify", badges);
    }

    [Fact]
    public void M22_TheMusicPlayerGoesToTheNextSongAndBack()
    {
        Boot();
        Do("tap " + Lobby + "MusicPlayer/btnNext");
        // Song keeps the whole listing line, path and text, so two lines are equal only when the
        // song info is.
        string song = Song();
        Do("tap " + Lobby + "MusicPlayer/btnNext");
        Assert.NotEqual(song, Song());
        Do("tap " + Lobby + "MusicPlayer/btnPrev");
        Assert.Equal(song, Song());
    }

    /// <summary>
    /// Returns the music player's song line from the current listing, or null when none is shown.
    /// </summary>
    static string Song()
    {
        foreach (string line in Commands.Show().Split('\n'))
        {
            if (line.StartsWith(Lobby + "MusicPlayer/txtSongInfor: "))
                return line;
        }
        return null;
    }

    [Fact]
    public void M34_QuittingPausesTheAppSoTheDayIsSavedAndRemindersAreScheduled()
    {
        // Both values are set before RunMain so the boot reads them.
        PlayerPrefManager.DayNearestOutGame = DateTime.Now.AddDays(-1);
        PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 0);
        // The check-in shows (the last day out was yesterday); the player leaves without claiming.
        Assert.Contains(Panels + "DailyCheckIn(Clone)/", RunMain("show\nquit\n"));
        // Quitting paused the app: reminders were scheduled, among them notification #1234, and
        // nothing threw.
        Assert.Contains("LocalNotification: #1234", log.ToString());
        Assert.DoesNotContain("Exception:", log.ToString());
        // A second pause schedules the same reminders again, not the first pause's as well.
        Engine.SendApplicationPause(true);
        // Each pause logs "all notifications cleared" before scheduling, so the split gives the
        // text before the first pause, then the first pause's part, then the second's.
        string[] pauses = log.ToString().Split("all notifications cleared");
        // times keeps each scheduled entry's id, the word after "at" and the two digits after
        // that, in order, so equal strings mean the same reminders at the same times.
        Func<string, string> times = s => string.Join(",", Regex.Matches(s, @"#\d+ at \S+ \d\d").Select(m => m.Value));
        Assert.Equal(times(pauses[1]), times(pauses[2]));
        // After a restart the check-in is gone, since the quit saved the day.
        Restart();
        Boot();
        Assert.DoesNotContain("DailyCheckIn(Clone)", Commands.Show());
    }
}
