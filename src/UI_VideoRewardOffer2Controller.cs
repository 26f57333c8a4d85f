/*
 * Offer 2 panel. It plays its own NPC sound and hides itself after the reward delay instead of
 * reporting Finished. It prices the diamond reward by how many times the player has clicked
 * continue, looked up in GEM_REWARD_FOLLOW_NUMBER_CLICK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RewardAds;
public class UI_VideoRewardOffer2Controller : UI_VideoRewardController
{
    /// <summary>
    /// Diamond amounts indexed by continue-click count. Because the last entry is read by index,
    /// the array must not be empty.
    /// </summary>
    public int[] GEM_REWARD_FOLLOW_NUMBER_CLICK;

    public override void SoundNPC()
    {
        AudioAssistant.Shot("Sound_NPC_01");
    }

    public override IEnumerator DelayToShowPresent()
    {
        yield return CoroutineUtil.WaitForRealSeconds(1.5f);
        gameObject.SetActive(false);
    }

    public override void SetUpReward()
    {
        int level = dataController.UserProfile.dataPlayer.level;
        int numberClick = ResultCollection.Instance.numberClickContinues;
        valueRewards = new int[numberElement];
        int i = 0;
        int value = 0;
        foreach (var item in data.reward)
        {
            if (item.Key == TypeGift.DIAMOND)
            {
                // Counts past the end of the table use its last entry. With entries {5,10,20}, 1
                // click gives 10 and 7 clicks give 20.
                if (numberClick >= GEM_REWARD_FOLLOW_NUMBER_CLICK.Length)
                {
                    value = GEM_REWARD_FOLLOW_NUMBER_CLICK[GEM_REWARD_FOLLOW_NUMBER_CLICK.Length - 1];
                }
                else
                {
                    value = GEM_REWARD_FOLLOW_NUMBER_CLICK[numberClick];
                }
            }
            else
            {
                // Other rewards use the base formula.
                value = (int)(item.Value * data.GetFactorReward(item.Key, level));
            }
            valueRewards[i] = value;
            videoRewardView.SetIcon(i, dataController.dataResource.listIconReward[(int)item.Key]);
            videoRewardView.SetValue(i, valueRewards[i]);
            i++;
        }
        videoRewardView.SetDecription(data.adDescription);
    }
}
