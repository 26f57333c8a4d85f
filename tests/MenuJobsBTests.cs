// The main-menu jobs M19-M21, M23, M24, M27 and M29 (shared/JOBS.md) as a player runs them, then the
// branches they rest on: taps and typing on "00 MainMenu", waiting, restarts.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the menu through the Do command strings and then reads the screen through
/// Commands.Show, which lists each shown element by its path, with text after a colon and "(off)"
/// for a disabled button. The panel constants below are built from those paths.
/// </summary>
public class MenuJobsBTests : GameTest
{
    /// <summary>
    /// Each constant ends with a slash, so a child name can be appended straight on; the "(Clone)"
    /// part is the name the instantiated panel takes.
    /// </summary>
    const string Setting = Panels + "Setting(Clone)/";
    const string Avatar = Panels + "Avatar(Clone)/";
    const string Piggy = Panels + "PiggyDetail(Clone)/";
    const string Daily = Panels + "DailyCheckIn(Clone)/";
    const string Video = Panels + "DailyVideo(Clone)/";
    const string Offer = Panels + "SpecialOffer(Clone)/";
    const string Rate = Panels + "RateGame(Clone)/";

    // A new start of the app shows the daily gift again.
    new UserProfileController Boot(bool tutorialDone = true)
    {
        // The static showedDailyLogin flag outlives a boot, so it is reset by reflection first;
        // otherwise a flag set by an earlier boot in the same process could keep the daily gift
        // from opening. The new Boot hides the base one, so every Boot call in this class goes
        // through the reset.
        typeof(UISceneMenuController).GetField("showedDailyLogin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        return base.Boot(tutorialDone);
    }

    [Fact]
    public void M19_MusicAndSoundOffSensitivityAndLanguageAreKept()
    {
        Boot();
        Do("tap " + Lobby + "btnSetting");
        Do("tap " + Setting + "btnMusic");
        Do("tap " + Setting + "btnSound");
        // The slider is typed to 0.5, while the check after the restart expects a stored
        // sensitivity of 1.5, so the test also pins how the slider value maps to the saved value.
        Do("type " + Setting + "controlSensitivity 0.5");
        Do("tap " + Setting + "btnLanguage");
        // Picks the language entry at index 1; the version label turning to Vietnamese text at
        // once shows that the change applies before any restart.
        Do("tap " + Setting + "pnLanguages/transElementParent/LanguageElement(Clone)[1]/btnElement");
        Assert.Contains(Setting + "txtVersion: Phiên bản", Commands.Show());
        // Restart followed by a second Boot proves that mute, quiet mode, sensitivity and language
        // were saved, not only held in memory.
        Restart();
        UserProfileController profile = Boot();
        Assert.True(AudioAssistant.instance.mute);
        Assert.True(AudioAssistant.instance.quiet_mode);
        Assert.Equal(1.5f, profile.dataPlayer.sensitivity);
        Assert.Equal("Vietnamese", Localization.language);
    }

    [Fact]
    public void M20_AnOwnedAvatarIsChosenAndATypedNameIsSet()
    {
        UserProfileController profile = Boot();
        Do("tap " + Lobby + "btnAvatar");
        string screen = Commands.Show();
        // The back button starts off and stays off until a valid name is typed, as the
        // under-three-letters test below also shows.
        Assert.Contains("[" + Avatar + "btnBackBtn] (off)", screen);
        Assert.DoesNotContain("AvatarRow(Clone)[1]/AvatarSlot(Clone)[2]/", screen);
        // Slot 2 of row 1 is absent, so the slot tapped is slot 2 of row 0; the avatarIndex of 2
        // checked after this matches that slot.
        Do("tap " + Avatar + "recParentPanelAvatars/AvatarRow(Clone)[0]/AvatarSlot(Clone)[2]/AvatarButton(Clone)/btnClicker");
        Do("type " + Avatar + "inputName Alice");
        Do("tap " + Avatar + "btnBackBtn");
        Assert.Equal(2, profile.dataPlayer.avatarIndex);
        Assert.Equal("Alice", profile.dataPlayer.nameUser);
        Assert.Contains(Menu + "Upper/NAME: Alice", Commands.Show());
        // Back saves and closes in one step: the upper bar shows the new name and no Avatar panel
        // is left.
        Assert.DoesNotContain("Avatar(Clone)", Commands.Show());
    }

    [Fact]
    public void M21_SpendingFillsThePiggyBankClaimedAtFullThenItCoolsDownAndTheStoreRefusesTheUpgrade()
    {
        UserProfileController profile = Boot();
        // UpdateLevel adds to the current level, so this moves level 1 to 3, the level the locked
        // test shows as unlocking the bank. Adding and then spending 100 diamonds fills it to 100
        // percent and leaves the balance at 0.
        profile.UpdateLevel(2);
        profile.UpdateDiamond(100);
        profile.UpdateDiamond(-100);
        Assert.Equal(100f, DataController.instance.PiggyProfile.CurrentPercentToReward);
        Assert.NotNull(Find(Lobby + "btnPiggy/notifyFullPercent"));
        Do("tap " + Lobby + "btnPiggy");
        Assert.Contains(Piggy + "btnUpgrade_Txt: Claim", Commands.Show());
        Do("tap " + Piggy + "btnUpgrade");
        // With the balance at 0 before the claim, all 50 diamonds come from the bank.
        Assert.Equal(50, profile.dataPlayer.diamond);
        Assert.Null(Find(Lobby + "btnPiggy/notifyFullPercent"));
        Assert.Equal(StatePiggy.PiggyCoolDowning, PiggyController.Instance.GetStatePiggy());
        Do("wait 2");
        // Two seconds after the claim the timer reads 23:59:5x, so the cooldown is 24 hours
        // counted from the claim.
        Assert.Contains(Piggy + "timeCoolDown_Txt: 23:59:5", Commands.Show());
        // During cooldown the same button opens the PiggyUpgrade store panel instead of claiming.
        Do("tap " + Piggy + "btnUpgrade");
        Assert.Contains(Panels + "PiggyUpgrade(Clone)/price_Txt: $ 1.99", Commands.Show());
        Do("tap " + Panels + "PiggyUpgrade(Clone)/btnUpgrade");
        Assert.Equal(0, DataController.instance.PiggyProfile.CurrentlevelPiggy);
        // The test store fails the unpaid purchase, so the piggy level stays 0 and the log line is
        // the evidence of the refusal.
        Assert.Contains("AppStore: Purchase piggyupgrade01 -> failed (unpaid)", log.ToString());
    }

    [Fact]
    public void M23_TheDailyGiftIsClaimedOnceADay()
    {
        // A last-out day of yesterday makes this boot a new day, so the check-in opens at Day 1.
        PlayerPrefManager.DayNearestOutGame = DateTime.Now.AddDays(-1);
        UserProfileController profile = Boot();
        Assert.Contains(Daily + "txtDay: Day 1", Commands.Show());
        Do("tap " + Daily + "btnClaim");
        Assert.Equal(200, profile.dataPlayer.coin);
        Assert.DoesNotContain("DailyCheckIn(Clone)", Commands.Show());
        // Sends a pause, as leaving the app would, and runs one frame before Restart; the second
        // boot on the same day shows no check-in and the coins stay at 200.
        Engine.SendApplicationPause(true);
        Engine.Step();
        Restart();
        profile = Boot();
        Assert.DoesNotContain("DailyCheckIn(Clone)", Commands.Show());
        Assert.Equal(200, profile.dataPlayer.coin);
    }

    [Fact]
    public void M24_AWatchedVideoPaysItsRewardsAndCountsTowardTheChest()
    {
        UserProfileController profile = Boot();
        Do("tap " + Lobby + "btnDailyReward");
        Assert.Contains(Video + "txtTimeWatch: 0/5", Commands.Show());
        // The four currencies are summed because the test does not pin which reward the video
        // pays, only that the total grows.
        long owned = profile.dataPlayer.coin + profile.dataPlayer.diamond + profile.dataPlayer.goldCash + profile.dataPlayer.fuel;
        Do("tap " + Video + "btnWatchVideo");
        Assert.Contains(Video + "txtTimeWatch: 1/5", Commands.Show());
        Assert.True(profile.dataPlayer.coin + profile.dataPlayer.diamond + profile.dataPlayer.goldCash + profile.dataPlayer.fuel > owned);
        Assert.Equal(1, profile.dataPlayer.timeWatchVideoDailyToday);
    }

    [Fact]
    public void M27_TheUnlimitedEnergyOfferShowsWithNoFuelAndTheStoreRefusesIt()
    {
        // Removing 6 fuel empties it; the M26 test shows 2/5 left after removing 4. The restart
        // then lets the next boot open the offer.
        Boot().UpdateFuel(-6);
        Restart();
        UserProfileController profile = Boot();
        Assert.Contains(Offer + "txtNewPrice: $ 6.99", Commands.Show());
        Do("tap " + Offer + "btnBuy");
        Assert.False(profile.dataPlayer.isUnlimitedEnergy);
        Assert.Contains(Offer + "txtNewPrice: $ 6.99", Commands.Show());
        Do("tap " + Offer + "btnBack");
        Assert.DoesNotContain("SpecialOffer(Clone)", Commands.Show());
        // Polls up to four times, three seconds apart, for the lobby slider to bring back the
        // offer button, and stops as soon as it shows.
        for (int i = 0; i < 4 && !Commands.Show().Contains("btnOpenSpecialOffer"); i++)
            Do("wait 3");
        Do("tap " + Lobby + "Slider/elementPopUpSpecialEnergy/btnOpenSpecialOffer");
        Assert.Contains(Offer + "txtNewPrice: $ 6.99", Commands.Show());
    }

    [Fact]
    public void M27_TheEndedOfferLeavesTheLobbyWithItsCountdown()
    {
        Boot().UpdateFuel(-6);
        Restart();
        Boot();
        // Back an hour after the offer's end.
        PlayerPrefs.SetString("KEY_COUNTER_SPECIAL_OFFER", DateTime.Now.AddHours(-1).ToBinary().ToString());
        Restart();
        Boot();
        Do("wait 2");
        Assert.DoesNotContain("txtSpecialCountDown", Commands.Show());
    }

    [Fact]
    public void M29_ASecondDroneAsksForARatingAndFiveStarsRateTheGame()
    {
        // 100 gold cash pays for two drone chests; opening the second one brings up the rating
        // panel.
        Boot().UpdateGoldCash(100);
        Do("tap " + Menu + "Lower/TabView/tabParent/Tab(Clone)[1]/btnClicker");
        for (int i = 0; i < 2; i++)
        {
            Do("tap " + Menu + "Main/Tabs/Content/Crew/btnOpenDroneChest");
            Do("tap " + Panels + "OpenChest(Clone)/closeBtn");
        }
        Assert.Contains("[" + Rate + "btnStar4]", Commands.Show());
        // Index 4 counts as five stars here: after rating, isRated5Star becomes 1.
        Do("tap " + Rate + "btnStar4");
        Do("tap " + Rate + "btnRate");
        Assert.Equal(1, PlayerPrefs.GetInt("isRated5Star"));
        Assert.DoesNotContain("RateGame(Clone)", Commands.Show());
    }

    // The branches these jobs rest on.

    [Fact]
    public void M20_ANameUnderThreeLettersIsRefused()
    {
        UserProfileController profile = Boot();
        Do("tap " + Lobby + "btnAvatar");
        Do("type " + Avatar + "inputName Al");
        // A two-letter name leaves the default name ROOKIE in place and keeps back off, so the
        // panel cannot be left with it.
        Assert.Equal("ROOKIE", profile.dataPlayer.nameUser);
        Assert.Contains("[" + Avatar + "btnBackBtn] (off)", Commands.Show());
    }

    [Fact]
    public void M21_BelowItsLevelThePiggyBankIsLockedAndSpendingFillsNothing()
    {
        UserProfileController profile = Boot();
        profile.UpdateDiamond(100);
        profile.UpdateDiamond(-100);
        // With the level unchanged the bank is locked, so spending 100 diamonds adds 0 percent.
        Assert.Equal(0f, DataController.instance.PiggyProfile.CurrentPercentToReward);
        Do("tap " + Lobby + "btnPiggy");
        Assert.Contains(Piggy + "levelUnlock_Txt: Unlocks at level 3", Commands.Show());
    }

    [Fact]
    public void M21_WhenTheCooldownEndsThePiggyBankCollectsAgain()
    {
        UserProfileController profile = Boot();
        profile.UpdateLevel(2);
        // The cooldown start is stored as round-trip "o" text 25 hours back, past the 24-hour
        // cooldown; the two-second wait lets the controller see that it has ended.
        DataController.instance.PiggyProfile.TimeStartCoolDown = DateTime.Now.AddHours(-25).ToString("o");
        Do("wait 2");
        Assert.Equal(StatePiggy.PiggyCollectPercent, PiggyController.Instance.GetStatePiggy());
        profile.UpdateDiamond(10);
        profile.UpdateDiamond(-10);
        // Spending 10 diamonds adds 10 percent, matching 100 diamonds giving 100 percent above.
        Assert.Equal(10f, DataController.instance.PiggyProfile.CurrentPercentToReward);
    }

    [Fact]
    public void M23_AnEmptyDailyGiftListShowsNoCheckIn()
    {
        PlayerPrefManager.DayNearestOutGame = DateTime.Now.AddDays(-1);
        // Boots by hand instead of through Boot, so the gift list can be emptied after
        // Player.Start and before any frame runs the check-in code.
        PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 0);
        Player.Start();
        DataController.instance.dataInput.dailyGifts.lsDailyGift.Clear();
        Engine.Run(1);
        Assert.DoesNotContain("DailyCheckIn(Clone)", Commands.Show());
        // An empty gift list must give no panel and no logged exception.
        Assert.DoesNotContain("Exception:", log.ToString());
    }

    [Fact]
    public void M24_TheFifthVideoOpensTheChest()
    {
        // Sets today's watch count to 4 through the prefs key the profile reads, so the next watch
        // is the fifth.
        PlayerPrefs.SetInt("keyDataSimpleUser" + USER_DATA_SIMPLE.TIME_WATCH_VIDEO_DAILY_TODAY, 4);
        UserProfileController profile = Boot();
        Do("tap " + Lobby + "btnDailyReward");
        Do("tap " + Video + "btnWatchVideo");
        Do("wait 2");
        Assert.True(UISceneMenuController.instance.watchVideoDailyManager.IsChestOpenned);
        // The fifth watch opens the chest and resets the day's count to 0.
        Assert.Equal(0, profile.dataPlayer.timeWatchVideoDailyToday);
    }

    [Fact]
    public void M24_NoAdReadyShowsAMessageAndPaysNothing()
    {
        UserProfileController profile = Boot();
        // With no ad ready, the watch shows the global popup message and the coins and watch count
        // stay at 0.
        RewardedVideoAd.Ready = false;
        Do("tap " + Lobby + "btnDailyReward");
        Do("tap " + Video + "btnWatchVideo");
        Assert.Contains("DataController(Clone)/CanvasGlobal/popUp/content: " + Localization.Get("video_no_video_to_show"), Commands.Show());
        Assert.Equal(0, profile.dataPlayer.coin);
        Assert.Equal(0, profile.dataPlayer.timeWatchVideoDailyToday);
    }

    [Fact]
    public void M29_RatingWithNoStarAsksAgainAndRatesNothing()
    {
        Boot();
        // Opens the rating panel directly and steps one frame so it is built before the tap.
        DataController.instance.rateController.Show();
        Engine.Step();
        Do("tap " + Rate + "btnRate");
        Do("wait 1");
        // With no star chosen, rating leaves the panel open and sets no pref.
        Assert.Contains("[" + Rate + "btnRate]", Commands.Show());
        Assert.Equal(0, PlayerPrefs.GetInt("isRated5Star"));
    }
}
