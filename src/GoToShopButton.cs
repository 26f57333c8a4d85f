/*
 * Wires a button that asks the main-menu event manager to open the shop, and disables the button
 * while the Profile tab is selected. Each Init call adds another click listener and another
 * tab-change handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToShopButton : MonoBehaviour
{
    [SerializeField] private Button btnGotoShop;

    public void Init()
    {
        btnGotoShop.onClick.AddListener(OnClickGoToShop);
        EventMainMenuManager.instance.delegateChangeTabIndex += SetStateButton;
    }

    public void SetStateButton(int index)
    {
        btnGotoShop.interactable = !(TabMenu.Profile == (TabMenu)index);
    }

    private void OnClickGoToShop()
    {
        EventMainMenuManager.instance.OnGoToShop();
    }
}
