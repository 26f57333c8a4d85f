/*
 * One promo card of the lobby slider. SetActive marks whether its offer is on; a card whose offer
 * is off is hidden at once, and the slider shows only cards whose offer is on.
 */
using UnityEngine;

public class UILobbyElement : MonoBehaviour
{
    private bool isAvailable = true;

    public bool IsAvailable
    {
        get
        {
            return isAvailable;
        }
    }

    public void SetActive(bool isActive)
    {
        isAvailable = isActive;
        if (!isActive)
        {
            gameObject.SetActive(false);
        }
    }

    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow && isAvailable);
    }
}
