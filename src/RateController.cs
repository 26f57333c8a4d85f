/*
 * Tracks whether the player has rated and whether the rating panel is open, keeping the rated flag
 * in PlayerPrefs. Show opens the panel only when not yet rated and not already showing.
 * StarChoisseHandle opens an external page chosen by star count, marks the player as rated and
 * clears the showing flag.
 */
using UnityEngine;

public class RateController : MonoBehaviour
{
    /// <summary>
    /// Cleared by the rating panel on every way out, so Show can open it again.
    /// </summary>
    public bool IsShowing { get; set; }

    int isRated;
    public int IsRated
    {
        get
        {
            return isRated;
        }

        set
        {
            isRated = value;
            // Every set writes through to PlayerPrefs under the same key that Init reads.
            PlayerPrefs.SetInt("isRated5Star", isRated);
        }
    }

    public void Init()
    {
        isRated = PlayerPrefs.GetInt("isRated5Star", 0);
        IsShowing = false;
    }

    public void Show()
    {
        if (IsRated == 1)
        {
            return;
        }
        if (IsShowing)
        {
            return;
        }
        OpenRateGame();
        IsShowing = true;
    }

    public void OpenRateGame()
    {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)ExtraPanelID.RATE_GAME, false);
    }

    public void StarChoisseHandle(int starCount)
    {
        // One to four stars and five or more open different pages. A count of zero or less leaves
        // IsRated unchanged but still clears IsShowing.
        if (starCount >= 1 && starCount <= 4)
        {
            Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
            IsRated = 1;
        }
        else if (starCount >= 5)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
            IsRated = 1;
        }
        IsShowing = false;
    }
}
