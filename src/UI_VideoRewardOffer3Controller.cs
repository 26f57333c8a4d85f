/*
 * Offer 3 panel. It plays its own NPC sound and, after a successful watch, hides itself 1.5
 * seconds later instead of reporting Finished to listeners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RewardAds;

public class UI_VideoRewardOffer3Controller : UI_VideoRewardController
{
    public override void SoundNPC()
    {
        AudioAssistant.Shot("Sound_NPC_03");
    }

    public override IEnumerator DelayToShowPresent()
    {
        yield return CoroutineUtil.WaitForRealSeconds(1.5f);
        gameObject.SetActive(false);
    }
}
