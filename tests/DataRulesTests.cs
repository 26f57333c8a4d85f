// The rules of the data classes, as their callers use them: the level-up reward (LevelUpController,
// LevelUpView), a drone's ranks (CrewController, CrewNotify, CrewUpgradeElement, InforParameterDrone),
// the rewarded-video offers (VideoRewardController, UI_VideoRewardController) and the rivals' avatars.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataRulesTests : GameTest
{
    // The DataController the data classes read, on an inactive object so that nothing of it runs;
    // Engine.Reset destroys it after the test.
    static DataController Data()
    {
        // The object is made inactive before any component is added, so the DataController and
        // UserProfileController added next do not run.
        GameObject go = new GameObject("DataController");
        go.SetActive(false);
        DataController data = go.AddComponent<DataController>();
        // The tests reach the player's data through UserProfile.dataPlayer, so a profile component
        // has to be attached here.
        data.UserProfile = go.AddComponent<UserProfileController>();
        // Drone() fills this DataInputController's listDataDrone, so every Data() call gets a new
        // one.
        data.dataInput = ScriptableObject.CreateInstance<DataInputController>();
        // The data classes read this static instance, so it is set before any of them is called.
        // Each call replaces the previous instance.
        DataController.instance = data;
        return data;
    }

    static UserExp Level(params TypeGift[] rewards)
    {
        UserExp level = ScriptableObject.CreateInstance<UserExp>();
        level.listRewards = new JobBasicReward[rewards.Length];
        for (int i = 0; i < rewards.Length; i++)
        {
            // The quantities are 10, 20 and 30 by position, so a quantity in an assertion shows
            // which entry was picked. For example, 20 can only be the second reward.
            level.listRewards[i] = new JobBasicReward { typeReward = rewards[i], quantity = 10 * (i + 1), factorFollowLevel = new float[0] };
        }
        return level;
    }

    [Fact]
    public void LevelUpGivesTheFirstRewardWhileEnergyIsLimited()
    {
        // Data() is called only to set DataController.instance. isUnlimitedEnergy stays as a fresh
        // profile has it, and the first entry (FUEL, 10) is expected.
        Data();
        JobBasicReward reward = Level(TypeGift.FUEL, TypeGift.COIN).GetAvailableReward();
        Assert.Equal(TypeGift.FUEL, reward.TypeReward);
        Assert.Equal(10, reward.quantity);
    }

    [Fact]
    public void LevelUpPassesOverFuelWhenEnergyIsUnlimited()
    {
        // With unlimited energy the FUEL entry at index 0 is skipped, and the next entry is
        // expected: COIN with 20. The later DIAMOND with 30 is not expected, so the first non-fuel
        // entry is the one given.
        Data().UserProfile.dataPlayer.isUnlimitedEnergy = true;
        JobBasicReward reward = Level(TypeGift.FUEL, TypeGift.COIN, TypeGift.DIAMOND).GetAvailableReward();
        Assert.Equal(TypeGift.COIN, reward.TypeReward);
        Assert.Equal(20, reward.quantity);
    }

    [Fact]
    public void LevelUpOfOnlyFuelGivesGemsWhenEnergyIsUnlimited()
    {
        Data().UserProfile.dataPlayer.isUnlimitedEnergy = true;
        // When every entry is fuel, the expected reward is DIAMOND, a type not in the list at all.
        // Its quantity, 10, matches the first entry's.
        JobBasicReward reward = Level(TypeGift.FUEL, TypeGift.FUEL).GetAvailableReward();
        Assert.Equal(TypeGift.DIAMOND, reward.TypeReward);
        Assert.Equal(10, reward.quantity);
    }

    // Drone 50 with 13 levels (prices, damages and durations are read by level) and 3 ranks.
    static DroneInventory Drone(int level, int rankMax)
    {
        ShopDataDrone shop = ScriptableObject.CreateInstance<ShopDataDrone>();
        shop.id = 50;
        shop.maxRank = 3;
        shop.quantityCoinUpgrade = new long[13];
        // Data() runs inside Drone(), so each drone gets a fresh DataController whose drone list
        // holds only this shop entry.
        Data().dataInput.listDataDrone = new List<ShopDataDrone> { shop };
        return new DroneInventory { id = 50, quantity = 1, level = level, rankMax = rankMax };
    }

    [Fact]
    public void DroneIsMaxedExactlyAtItsLastLevel()
    {
        DroneInventory drone = Drone(1, 3);
        // The loop checks levels 1 to 12, and each one must still be below the maximum rank of 3.
        for (; drone.level < 13; drone.level++)
        {
            // Not maxed: CrewController reads the price of the next level, quantityCoinUpgrade[level].
            Assert.True(drone.GetCurrentRank < 3, "maxed at level " + drone.level);
        }
        // At level 13, the length of quantityCoinUpgrade, the rank reaches 3.
        Assert.Equal(3, drone.GetCurrentRank);
    }

    [Fact]
    public void DroneWaitsForAChestAfterTheUpgradesOfARank()
    {
        DroneInventory drone = Drone(1, 1);
        int upgrades = 0;
        while (drone.GetCurrentRank != drone.rankMax)
        {
            // Within a rank, GetCurrentLevelAtRank counts the upgrades made since the rank began.
            // From level 1 it is 0, then 1, 2 and 3.
            Assert.Equal(upgrades, drone.GetCurrentLevelAtRank);
            drone.level++;
            upgrades++;
        }
        // From level 1, four level-ups (to level 5) reach rank 1. The count within the rank then
        // starts over at 0.
        Assert.Equal(4, upgrades);
        Assert.Equal(0, drone.GetCurrentLevelAtRank);
        // Once rankMax is raised to 2 and one more level is added, the drone stays at rank 1 with
        // 1 upgrade in the rank; rank 2 is not reached yet.
        drone.rankMax = 2;
        drone.level++;
        Assert.Equal(1, drone.GetCurrentRank);
        Assert.Equal(1, drone.GetCurrentLevelAtRank);
    }

    static DataVideoReward Offer(AdsType type)
    {
        DataVideoReward offer = ScriptableObject.CreateInstance<DataVideoReward>();
        offer.adType = type;
        // reward is indexed by TypeGift, so an offer can hold one amount for each gift type.
        offer.reward[TypeGift.COIN] = 100;
        return offer;
    }

    [Fact]
    public void VideoOfferShowsAtMostMaxPushTimesUntilReset()
    {
        DataVideoReward offer = Offer(AdsType.offer1);
        // CanShow is true for each count from 0 to MAXPUSH - 1. When CountShowPopUp reaches
        // MAXPUSH it turns false, and ResetCounter makes it true again.
        for (int i = 0; i < DataConfig.MAXPUSH; i++)
        {
            Assert.True(offer.CanShow());
            offer.CountShowPopUp++;
        }
        Assert.False(offer.CanShow());
        offer.ResetCounter();
        Assert.True(offer.CanShow());
    }

    [Fact]
    public void VideoOfferLikeIsTheShareOfShowsWatchedToTheEnd()
    {
        DataVideoReward offer = Offer(AdsType.offer1);
        // With no shows counted, the result is 0 and no division fails.
        Assert.Equal(0f, offer.PercentLike());
        offer.CountShowPopUp = 4;
        offer.CountFinishPopUp = 1;
        offer.CountClosePopUp = 3;
        // One finished watch out of 4 shows gives 25. The 3 closes make up the other shows, so
        // both counts agree on 25.
        Assert.Equal(25f, offer.PercentLike());
    }

    [Fact]
    public void TheWelcomeBackOfferShowsAtItsPlayCountsThenEachTenth()
    {
        DataPlayer player = Data().UserProfile.dataPlayer;
        VideoRewardOffer4 offer4 = ScriptableObject.CreateInstance<VideoRewardOffer4>();
        offer4.reward[TypeGift.DIAMOND] = 10;
        offer4.timesCanShow = new[] { 3, 10 };
        // CanShow is called through the base type, as the callers hold the offer, so
        // VideoRewardOffer4's rule has to be reached from a DataVideoReward reference.
        DataVideoReward offer = offer4;
        player.numberPlayInGame = 3;
        Assert.True(offer.CanShow());
        player.numberPlayInGame = 4;
        Assert.False(offer.CanShow());
        // 20 is neither 3 nor 10, but it is expected to show as a later tenth play.
        player.numberPlayInGame = 20;
        Assert.True(offer.CanShow());
    }

    [Fact]
    public void VideoRewardGrowsWithThePlayerLevel()
    {
        DataVideoReward offer = Offer(AdsType.offer1);
        offer.factorFollowLevel[TypeGift.COIN] = new[] { 1f, 1.54f, 2f };
        Assert.Equal(1f, offer.GetFactorReward(TypeGift.COIN, 1));
        // Level 2 reads 1.54 but 1.5 is expected, so the factor comes back cut to one decimal.
        Assert.Equal(1.5f, offer.GetFactorReward(TypeGift.COIN, 2));
        // Level 9 is past the end of the array, so the last factor, 2, is expected. A gift with no
        // factors (line below) gives 1.
        Assert.Equal(2f, offer.GetFactorReward(TypeGift.COIN, 9));
        Assert.Equal(1f, offer.GetFactorReward(TypeGift.DIAMOND, 9));
    }
}
