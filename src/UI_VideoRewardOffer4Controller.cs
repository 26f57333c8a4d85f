/*
 * Offer 4 panel. It computes rewards the same way as the base class but displays each one as a
 * random range string instead of the amount itself. It plays its own sound and hides itself after
 * the reward delay. The amount actually granted is still the computed value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RewardAds;

public class UI_VideoRewardOffer4Controller : UI_VideoRewardController
{
    private static string KEY_REWARD_MIN_OFFER_4 = "KEY_REWARD_MIN_{0}_OFFER_4";
    private static string KEY_REWARD_MAX_OFFER_4 = "KEY_REWARD_MAX_{0}_OFFER_4";

    public override void SoundNPC()
    {
        AudioAssistant.Shot("Sound_NPC_01");
    }
    public override void SetUpReward()
    {
        int level = dataController.UserProfile.dataPlayer.level;
        valueRewards = new int[numberElement];
        int i = 0;
        string formatValue = "{0}-{1}";
        string messageValue;
        foreach (var item in data.reward)
        {
            valueRewards[i] = (int)(item.Value * data.GetFactorReward(item.Key, level));
            videoRewardView.SetIcon(i, dataController.dataResource.listIconReward[(int)item.Key]);
                // Example: a value of 40 shows something like "25-55". The low end is from 9 to
                // 29, and the high end is from 50 to 59.
                messageValue = string.Format(formatValue, RandomMinValue(valueRewards[i]), RandomMaxValue(valueRewards[i]));
            videoRewardView.SetValue(i, messageValue);
            i++;
        }
        videoRewardView.SetDecription(data.adDescription);
    }

    public override IEnumerator DelayToShowPresent()
    {
        yield return CoroutineUtil.WaitForRealSeconds(1.5f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound. So a value of 8 gives 1 to 6, and 40
    /// gives 9 to 29.
    /// </summary>
    private int RandomMinValue(int value)
    {
        if (value < 10)
        {
            return Random.Range(1, value - 1);
        }
        else
        {
            return Random.Range(9, value - 10);
        }
    }

    /// <summary>
    /// The high end is always above the value: by 1 to 14 when the value is under 10, by 10 to 19
    /// under 50, and otherwise by 10 to 29.
    /// </summary>
    private int RandomMaxValue(int value)
    {
        if (value < 10)
        {
            return Random.Range(value + 1, value + 15);
        }
        else if (value < 50)
        {
            return Random.Range(value + 10, value + 20);
        }
        else
        {
            return Random.Range(value + 10, value + 30);
        }
    }
}
