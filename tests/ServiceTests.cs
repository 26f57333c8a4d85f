// The services' rules after a boot: the piggy bank, the app store, the rewarded video, the sound settings.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    static DataController Boot()
    {
        Player.Start();
        Engine.Run(1);
        return DataController.instance;
    }

    // The bank opens at dataPiggy[0].levelUnlock; then what the player spends fills it (data: 1 gem = 1 %).
    [Fact]
    public void TheBankOpensAtItsLevel()
    {
        DataController data = Boot();
        UserProfileController profile = data.UserProfile;
        profile.UpdateDiamond(1000);
        profile.UpdateDiamond(-500);
        Assert.Equal(StatePiggy.PiggyLock, PiggyController.Instance.GetStatePiggy());
        Assert.Equal(0f, data.PiggyProfile.CurrentPercentToReward);

        profile.UpdateLevel(data.dataInput.listPiggyBanks[0].levelUnlock - profile.dataPlayer.level);
        Engine.Run(1.1f);
        Assert.Equal(StatePiggy.PiggyCollectPercent, PiggyController.Instance.GetStatePiggy());
        Assert.Equal(1, data.PiggyProfile.PiggyFeatureUnLock);
    }

    [Fact]
    public void SpendingFillsTheBankAndAFullClaimPaysGemsOnceThenCoolsDown()
    {
        DataController data = Boot();
        UserProfileController profile = data.UserProfile;
        DataPiggyBank bank = data.dataInput.listPiggyBanks[0];
        profile.UpdateLevel(bank.levelUnlock - profile.dataPlayer.level);
        profile.UpdateDiamond(1000);

        profile.UpdateDiamond(-(int)(bank.gemGain1percent * 40));
        Assert.Equal(40f, data.PiggyProfile.CurrentPercentToReward, 3);
        int gems = profile.dataPlayer.diamond;
        PiggyController.Instance.ClaimReward();
        Assert.Equal(gems, profile.dataPlayer.diamond);

        profile.UpdateDiamond(-(int)(bank.gemGain1percent * 80));
        Assert.Equal(100f, data.PiggyProfile.CurrentPercentToReward, 3);
        gems = profile.dataPlayer.diamond;
        PiggyController.Instance.ClaimReward();
        PiggyController.Instance.ClaimReward();
        Assert.Equal(gems + (int)bank.gemValue, profile.dataPlayer.diamond);
        Assert.Equal(StatePiggy.PiggyCoolDowning, PiggyController.Instance.GetStatePiggy());

        profile.UpdateDiamond(-(int)(bank.gemGain1percent * 100));
        Assert.Equal(0f, data.PiggyProfile.CurrentPercentToReward);
    }

    [Fact]
    public void TheBankCollectsAgainOnceTheCooldownIsOver()
    {
        DataController data = Boot();
        DataPiggyBank bank = data.dataInput.listPiggyBanks[0];
        data.UserProfile.UpdateLevel(bank.levelUnlock - data.UserProfile.dataPlayer.level);
        // The cooldown runs on the machine's clock: start it a cooldown and a minute ago.
        data.PiggyProfile.TimeStartCoolDown = System.DateTime.Now.AddHours(-bank.cooldown).AddMinutes(-1).ToString("o");
        Engine.Run(1.1f);
        Assert.Equal(StatePiggy.PiggyCollectPercent, PiggyController.Instance.GetStatePiggy());
        Assert.Equal(1, data.PiggyProfile.PiggyHasCoolDowned);
        data.UserProfile.UpdateDiamond(-(int)(bank.gemGain1percent * 10));
        Assert.Equal(10f, data.PiggyProfile.CurrentPercentToReward, 3);
    }

    static ShopDataBasePack GemPack(DataController data)
    {
        return data.dataInput.listBigPacks.Find(p => p.tradeType == TradeType.REAL_MONEY
            && p.consumType == ConsumType.CONSUMABLE && p.idGoodRewardType == TypeGift.DIAMOND);
    }

    [Fact]
    public void AnUnpaidPurchaseGrantsNothing()
    {
        DataController data = Boot();
        data.inAppController.InitConstant();
        Assert.True(data.inAppController.IsInitialized());
        int gems = data.UserProfile.dataPlayer.diamond;
        data.inAppController.BuyProductID(StringHelper.listPackageIdConsumable[GemPack(data).packageStringIndex]);
        Assert.Equal(gems, data.UserProfile.dataPlayer.diamond);
    }

    [Fact]
    public void APaidPurchaseGrantsThePack()
    {
        DataController data = Boot();
        data.inAppController.InitConstant();
        ShopDataBasePack pack = GemPack(data);
        int gems = data.UserProfile.dataPlayer.diamond;
        int reported = -1;
        data.inAppController.OnBoughtItemConsume += index => reported = index;
        AppStore.Paid = true;
        try
        {
            data.inAppController.BuyProductID(StringHelper.listPackageIdConsumable[pack.packageStringIndex]);
        }
        finally
        {
            AppStore.Paid = false;
        }
        Assert.Equal(gems + pack.GetAmount(), data.UserProfile.dataPlayer.diamond);
        Assert.Equal(pack.packageStringIndex, reported);
    }

    // As the daily video panel does: on Finished, each reward of its data goes to the profile.
    static void WatchVideo(DataController data, DataVideoReward reward)
    {
        RocketRewardAds.Instance.Show(null, result =>
        {
            if (result != ShowResult.Finished)
                return;
            foreach (KeyValuePair<TypeGift, int> item in reward.reward)
                data.UserProfile.UpdateReward(item.Key, item.Value);
        }, VideoReason.BOOST);
    }

    [Fact]
    public void AFinishedVideoGrantsItsReward()
    {
        DataController data = Boot();
        DataVideoReward reward = data.dataInput.listRewardDaily.Find(r => r.reward.ContainsKey(TypeGift.DIAMOND));
        int gems = data.UserProfile.dataPlayer.diamond;
        WatchVideo(data, reward);
        Assert.Equal(gems + reward.reward[TypeGift.DIAMOND], data.UserProfile.dataPlayer.diamond);
    }

    [Fact]
    public void NoVideoReadyGrantsNothing()
    {
        DataController data = Boot();
        DataVideoReward reward = data.dataInput.listRewardDaily.Find(r => r.reward.ContainsKey(TypeGift.DIAMOND));
        int gems = data.UserProfile.dataPlayer.diamond;
        RewardedVideoAd.Ready = false;
        try
        {
            Assert.False(RocketRewardAds.Instance.IsReady());
            WatchVideo(data, reward);
        }
        finally
        {
            RewardedVideoAd.Ready = true;
        }
        Assert.Equal(gems, data.UserProfile.dataPlayer.diamond);
    }

    [Fact]
    public void MuteIsKeptAcrossARestart()
    {
        Boot().audioAssitant.MuteButton();
        Assert.True(DataController.instance.audioAssitant.mute);
        Restart();
        Assert.True(Boot().audioAssitant.mute);
    }
}
