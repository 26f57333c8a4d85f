/*
 * Gun-set tile: choose selects the set at its index through the controller, and upgrade buys that
 * set and then selects it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSetUpgradeElement : BaseCustomizeTabElement
{
    protected override void OnClickChoose()
    {
        base.OnClickChoose();
        controller.ChooseGunSet(index);
    }

    protected override void OnClickUpgrade()
    {
        base.OnClickUpgrade();
        controller.BuyGunSet(index);
        controller.ChooseGunSet(index);
    }
}
