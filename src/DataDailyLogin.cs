/*
 * Ordered list of daily-login gifts plus a PlayerPrefs-persisted index of the last claimed day;
 * the popup check compares that index with the list length.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DataDailyLogin", menuName = "Data/DataDailyLogin", order = 3)]
public class DataDailyLogin : ScriptableObject
{
    public List<DataDailyGift> lsDailyGift;
    const string LAST_DAY_REWARD_INDEX = "LAST_DAY_REWARD_INDEX";

    public DataDailyGift GetGiftInfo(int day)
    {
        // Indexes the list directly, so a day outside 0..Count-1 throws.
        return lsDailyGift[day];
    }

    /// <summary>
    /// Reads -1 when nothing was ever claimed, so the first gift is index 0; setting it saves
    /// PlayerPrefs at once.
    /// </summary>
    public int DayRewardedIndex
    {
        set
        {
            PlayerPrefs.SetInt(LAST_DAY_REWARD_INDEX, value);
            PlayerPrefs.Save();
        }
        get
        {
            return PlayerPrefs.GetInt(LAST_DAY_REWARD_INDEX, -1);
        }
    }

    public bool CanShowPopUp()
    {
        if (MainMenuTutorialManager.IsFirstTimeTutorial)
        {
            return false;
        }
        // Example with 28 gifts: a stored index of 26 gives 27 < 28 and shows the popup; 27 gives
        // 28 and hides it, since every day is claimed.
        if (DayRewardedIndex + 1 >= lsDailyGift.Count)
        {
            return false;
        }
        return true;
    }

    private void OnValidate()
    {
        for (int i = 0; i < lsDailyGift.Count; i++)
        {
            lsDailyGift[i].idDay = i;
            // Rewrites idDay to the list position and highlights every fourth day: i = 3, 7, 11
            // give (i + 1) % 4 == 0.
            if ((i + 1) % 4 == 0)
            {
                lsDailyGift[i].hightlight = true;
            }
            else
            {
                lsDailyGift[i].hightlight = false;
            }
            if (lsDailyGift[i].quantity == 0)
            {
                Debug.LogErrorFormat("lsDailyGift[{0}].quantity  = {1}", i, lsDailyGift[i].quantity);
            }
        }
    }
}
