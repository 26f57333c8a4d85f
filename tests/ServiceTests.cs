// The app store's rules after a boot: an unpaid purchase grants nothing, a paid one grants its pack.
using UnityEngine;
using Xunit;

/// <summary>
/// Boots the game, picks the real-money consumable diamond pack and buys it through the in-app
/// controller, checking the diamond total before and after. With AppStore.Paid left false the total
/// must not change; with it set, the total rises by the pack's amount and OnBoughtItemConsume
/// reports the pack's string index.
/// </summary>
public class ServiceTests : GameTest
{
    static DataController Boot()
    {
        Player.Start();
        Engine.Run(1);
        return DataController.instance;
    }

    static ShopDataBasePack GemPack(DataController data)
    {
        // List.Find returns the first pack meeting all three conditions.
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
        // The pack's packageStringIndex selects its product id from the consumable id list.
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
        // Stays -1 if the event never fires, failing the last assertion.
        int reported = -1;
        data.inAppController.OnBoughtItemConsume += index => reported = index;
        AppStore.Paid = true;
        try
        {
            data.inAppController.BuyProductID(StringHelper.listPackageIdConsumable[pack.packageStringIndex]);
        }
        finally
        {
            // Resetting in finally keeps a thrown purchase from leaving Paid set for later tests.
            AppStore.Paid = false;
        }
        Assert.Equal(gems + pack.GetAmount(), data.UserProfile.dataPlayer.diamond);
        Assert.Equal(pack.packageStringIndex, reported);
    }
}
