/*
 * Offer 1 panel: keeps the base reward flow and plays its own NPC sound when shown.
 */
using UnityEngine;
using UnityEngine.UI;

using RewardAds;
public class UI_VideoRewardOffer1Controller : UI_VideoRewardController
{
    public override void InitConstant()
    {
        base.InitConstant();
    }

    public override void SoundNPC()
    {
        AudioAssistant.Shot("Sound_NPC_04");
    }
}
