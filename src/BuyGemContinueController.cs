/*
 * Offers one gem pack on the continue screen, sized to cover the gems the player still lacks, and
 * closes once that pack's purchase is consumed. InitConstant wires the view and subscribes to
 * consumable purchase completion, then calls InitState to pick the pack and show its amount and
 * price. The view's buy button calls OnBuyPack. The purchase callback compares the reported index
 * with the chosen pack's index before hiding the screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyGemContinueController : AbsExtraScreenController
{
    private BuyGemContinueView buyGemView;
    /// <summary>
    /// Set by InitState. Its packageStringIndex selects the product ID used for the price, the
    /// purchase and the completion check.
    /// </summary>
    private ShopDataMiniPack choosePack;

    public override void InitConstant()
    {
        base.InitConstant();
        buyGemView = GetComponent<BuyGemContinueView>();
        buyGemView.InitConstant(this);
        dataController.inAppController.OnBoughtItemConsume += OnBuyPackDone;
        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        int gemNeed = ResultCollection.Instance.GetDiamondNeed();
        // The shortfall after the current balance. For example, needing 120 while holding 50 gives
        // 70. It can be zero or negative.
        int gemNeedRest = gemNeed - dataController.UserProfile.dataPlayer.diamond;

        List<ShopDataMiniPack> listPack = dataController.dataInput.listMiniPacks;

        // The first diamond pack in list order whose amount covers the shortfall wins. With a
        // shortfall of 70 and diamond packs of 50 then 100, the 100 pack is chosen.
        bool fitPack = false;
        for (int i = 0; i < listPack.Count; i++)
        {
            choosePack = listPack[i];
            if (choosePack.idGoodRewardType != TypeGift.DIAMOND)
            {
                continue;
            }
            if (choosePack.GetAmount() < gemNeedRest)
            {
                continue;
            }
            fitPack = true;
            break;
        }
        if (!fitPack)
        {
            // When no pack covers the shortfall, the last pack in the list is offered, whatever
            // its reward type.
            choosePack = listPack[listPack.Count - 1];
        }
        buyGemView.SetGemReceived(choosePack.GetAmount().ToString());
        buyGemView.SetPrice(dataController.inAppController.CheckPrice(StringHelper.listPackageIdConsumable[choosePack.packageStringIndex]));
    }

    public void OnBuyPack()
    {
        dataController.inAppController.BuyProductID(StringHelper.listPackageIdConsumable[choosePack.packageStringIndex]);
    }

    private void OnBuyPackDone(int indexPack)
    {
        if (choosePack == null)
        {
            return;
        }
        if (indexPack != choosePack.packageStringIndex)
        {
            return;
        }
        gameObject.SetActive(false);
    }
}
