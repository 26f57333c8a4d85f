/*
 * Auto-rotating carousel of the lobby promo cards. One card shows at a time; every timeShowSlide
 * seconds the next card whose offer is on takes its place. SkipCurrentSlide moves on at once, which
 * the lobby does when an offer goes away.
 */
using UnityEngine;

public class UILobbySlider : MonoBehaviour
{
    [SerializeField] private UILobbyElement[] listElement;
    [SerializeField] private float timeShowSlide = 3f;

    private int currentIndex = -1;
    private float counter;
    private bool isInit;

    public void InitConstant()
    {
        currentIndex = -1;
        ShowNextSlide();
        isInit = true;
    }

    private void Update()
    {
        if (!isInit)
        {
            return;
        }
        counter -= Time.unscaledDeltaTime;
        if (counter > 0)
        {
            return;
        }
        ShowNextSlide();
    }

    public void SkipCurrentSlide()
    {
        ShowNextSlide();
    }

    private void ShowNextSlide()
    {
        counter = timeShowSlide;
        int nextIndex = -1;
        for (int i = 1; i <= listElement.Length; i++)
        {
            int index = (currentIndex + i + listElement.Length) % listElement.Length;
            if (listElement[index].IsAvailable)
            {
                nextIndex = index;
                break;
            }
        }
        currentIndex = nextIndex;
        for (int i = 0; i < listElement.Length; i++)
        {
            listElement[i].Show(i == currentIndex);
        }
    }
}
