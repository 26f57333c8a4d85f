/*
 * Skin slot: upgrade buys and then selects the skin at its index through the controller, choose
 * only selects it, and SetActive shows or hides the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinChooseElement : BaseCustomizeTabElement
{
    protected override void OnClickUpgrade()
    {
        base.OnClickUpgrade();
        controller.BuySkin(index);
        controller.ChooseSkin(index);
    }

    protected override void OnClickChoose()
    {
        base.OnClickChoose();
        controller.ChooseSkin(index);
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
