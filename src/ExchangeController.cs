/*
 * The "not enough coins" exchange. ShowPopUpExchange works out how many coins the player is short
 * of a price and asks whether to trade gems for them. The rate is the gem shop's: the smallest
 * shop pack that sells that currency for gems and covers the shortfall sets the coins per gem
 * (the biggest pack when none covers it), and the gem price is rounded up; with no such pack it
 * only says the gold is short. Yes trades when the player has the gems and flies the coins to the
 * top bar; otherwise it offers the shop, as the other gem shortfalls do.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExchangeController : MonoBehaviour
{
    private const string FORMAT_EXCHANGE = "Not enough gold!\nExchange {0} gems for {1} gold?";

    private DataController dataController;
    private List<ShopDataBasePack> listPackExchange = new List<ShopDataBasePack>();

    private TypeGift typeExchange;
    private long amountExchange;
    private int gemExchange;

    public void InitConstant()
    {
        dataController = DataController.instance;
        listPackExchange.Clear();
        AddPackExchange(dataController.dataInput.listBigPacks);
        AddPackExchange(dataController.dataInput.listMiniPacks);
    }

    private void AddPackExchange<T>(List<T> listPack) where T : ShopDataBasePack
    {
        for (int i = 0; i < listPack.Count; i++)
        {
            if (listPack[i].tradeType == TradeType.GEM)
            {
                listPackExchange.Add(listPack[i]);
            }
        }
    }

    public void ShowPopUpExchange(long amount, TypeGift type)
    {
        // Only coins are ever short here.
        long shortfall = amount - dataController.UserProfile.dataPlayer.coin;
        if (shortfall <= 0)
        {
            return;
        }
        ShopDataBasePack pack = GetPackExchange(type, shortfall);
        if (pack == null)
        {
            // No shop pack sells this currency for gems, so there is no rate to offer.
            dataController.popUpManager.ShowComfirm("Not Enough Gold", null);
            return;
        }

        typeExchange = type;
        amountExchange = shortfall;
        gemExchange = (int)System.Math.Ceiling(shortfall * (double)pack.GetPriceFloat() / pack.GetAmount());
        dataController.popUpManager.ShowAskQuestion(
            string.Format(FORMAT_EXCHANGE, gemExchange, Utils.RoundBigNumber(amountExchange)),
            OnClickExchange, null);
    }

    private ShopDataBasePack GetPackExchange(TypeGift type, long shortfall)
    {
        ShopDataBasePack packCover = null;
        ShopDataBasePack packBiggest = null;
        for (int i = 0; i < listPackExchange.Count; i++)
        {
            ShopDataBasePack pack = listPackExchange[i];
            if (pack.idGoodRewardType != type || pack.GetAmount() <= 0)
            {
                continue;
            }
            if (pack.GetAmount() >= shortfall && (packCover == null || pack.GetAmount() < packCover.GetAmount()))
            {
                packCover = pack;
            }
            if (packBiggest == null || pack.GetAmount() > packBiggest.GetAmount())
            {
                packBiggest = pack;
            }
        }
        return packCover != null ? packCover : packBiggest;
    }

    private void OnClickExchange()
    {
        if (gemExchange > dataController.UserProfile.dataPlayer.diamond)
        {
            AudioAssistant.Shot("crashed_countdown");
            dataController.popUpManager.ShowAskQuestion(
                Localization.Get(KeyLocalizationConfig.pop_up_not_enough_gem.ToString()),
                EventMainMenuManager.instance.OnGoToShop, null);
            return;
        }

        AudioAssistant.Shot("UI_Lab_Upgrade_Success");
        dataController.UserProfile.UpdateDiamond(-gemExchange);
        dataController.UserProfile.UpdateReward(typeExchange, (int)amountExchange);
        if (typeExchange == TypeGift.COIN)
        {
            Analystics.LogSpentGem(ReasonSpentGem.change_coin, gemExchange);
            Analystics.LogEarnCoin(ReasonEarnCoin.change_coin, (int)amountExchange);
        }

        Transform transGem = EventGlobalManager.Instance.OnGetRewardTransform(TypeGift.DIAMOND);
        Transform transTarget = EventGlobalManager.Instance.OnGetRewardTransform(typeExchange);
        if (transGem != null && transTarget != null)
        {
            int indexIcon = (int)typeExchange;
            dataController.SpawnCurrency(dataController.dataResource.listIconReward[indexIcon],
                dataController.dataResource.listFxIconReward[indexIcon], transGem.position, transTarget.position, 3);
        }
    }
}
