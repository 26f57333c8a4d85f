/*
 * The piggy bank's saved state, kept in PlayerPrefs under the StringHelper piggy keys: the bank's
 * level, the percent collected toward its reward, when the cooldown after the last claim started
 * (empty when none runs), PiggyFeatureUnLock (0 locked, 1 just unlocked and not yet seen, -1 seen)
 * and PiggyHasCoolDowned (1 cooldown over and not yet seen, -1 seen, 0 none). Init loads it; each
 * setter saves at once.
 */
using UnityEngine;

public class PiggyProfile : MonoBehaviour
{
    private int currentlevelPiggy;
    private float currentPercentToReward;
    private string timeStartCoolDown;
    private int piggyFeatureUnLock;
    private int piggyHasCoolDowned;

    public int CurrentlevelPiggy
    {
        get
        {
            return currentlevelPiggy;
        }
        set
        {
            currentlevelPiggy = value;
            PlayerPrefs.SetInt(StringHelper.LEVEL_PIGGY, value);
            PlayerPrefs.Save();
        }
    }

    public float CurrentPercentToReward
    {
        get
        {
            return currentPercentToReward;
        }
        set
        {
            currentPercentToReward = value;
            PlayerPrefs.SetFloat(StringHelper.PERCENT_COUNT_REWARD_PIGGY, value);
            PlayerPrefs.Save();
        }
    }

    public string TimeStartCoolDown
    {
        get
        {
            return timeStartCoolDown;
        }
        set
        {
            timeStartCoolDown = value;
            PlayerPrefs.SetString(StringHelper.TIME_START_COOLDOWN_PIGGY, value);
            PlayerPrefs.Save();
        }
    }

    public int PiggyFeatureUnLock
    {
        get
        {
            return piggyFeatureUnLock;
        }
        set
        {
            piggyFeatureUnLock = value;
            PlayerPrefs.SetInt(StringHelper.PIGGYFEATUREUNLOCK, value);
            PlayerPrefs.Save();
        }
    }

    public int PiggyHasCoolDowned
    {
        get
        {
            return piggyHasCoolDowned;
        }
        set
        {
            piggyHasCoolDowned = value;
            PlayerPrefs.SetInt(StringHelper.PIGGY_COOLDOWNED, value);
            PlayerPrefs.Save();
        }
    }

    public void Init()
    {
        currentlevelPiggy = PlayerPrefs.GetInt(StringHelper.LEVEL_PIGGY, 0);
        currentPercentToReward = PlayerPrefs.GetFloat(StringHelper.PERCENT_COUNT_REWARD_PIGGY, 0);
        timeStartCoolDown = PlayerPrefs.GetString(StringHelper.TIME_START_COOLDOWN_PIGGY, string.Empty);
        piggyFeatureUnLock = PlayerPrefs.GetInt(StringHelper.PIGGYFEATUREUNLOCK, 0);
        piggyHasCoolDowned = PlayerPrefs.GetInt(StringHelper.PIGGY_COOLDOWNED, 0);
    }
}
