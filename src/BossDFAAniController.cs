/*
 * Animation driver for a boss that flies on track 0 while track 5 cycles idle light clips, tracks
 * idPosShoot + 5 carry gun bursts, and track 2 plays a transition before a skin change. Init
 * rebuilds the skeleton in the first pattern skin and caches the clip lengths used for timing.
 * IdleRandom keeps rescheduling itself through Helper.StartActionNotUseCorutines. ChangeSkinAnim
 * sets isChangeSkill and moves idleChain on to end that chain, swaps the skin when its transition
 * ends, and then restarts idling.
 */
using System;


using UnityEngine;
using Spine.Unity;

public class BossDFAAniController : AniController
{
    [Header("DFA Anim")]

    [SpineAnimation]
    public string flyAniName;

    [SpineAnimation]
    public string idleLight_1 ;
    private float timeIdleLight_1;
    [SpineAnimation]
    public string idleLight_2;
    private float timeIdleLight_2;

    [SpineAnimation]
    public string ChangeSkinAnim_2;
    private float timeChangeSkinAnim_2;
    [SpineAnimation]
    public string ChangeSkinAnim_3;
    private float timeChangeSkinAnim_3;
    
    [SpineAnimation]
    public string shootMachineGun;
    private float timeShootMachineGunAnim;

    [SpineSkin]
    public string skinPattern_1;
    [SpineSkin]
    public string skinPattern_2;
    [SpineSkin]
    public string skinPattern_3;

    private bool isChangeSkill;
    private int idleChain;


    /// <summary>
    /// Does not call the base Init, so boneGun and the turn durations stay unset for this boss.
    /// </summary>
    public override void Init()
    {
       
        // Setting initialSkinName before Initialize(true) makes the rebuilt skeleton start in the
        // first pattern skin.
        skeletonAnimation.initialSkinName = skinPattern_1; 
        skeletonAnimation.Initialize(true);

        timeIdleLight_1 = skeletonAnimation.Skeleton.Data.FindAnimation(idleLight_1).Duration;
        timeIdleLight_2 = skeletonAnimation.Skeleton.Data.FindAnimation(idleLight_2).Duration;
        timeChangeSkinAnim_2 = skeletonAnimation.Skeleton.Data.FindAnimation(ChangeSkinAnim_2).Duration;
        timeChangeSkinAnim_3 = skeletonAnimation.Skeleton.Data.FindAnimation(ChangeSkinAnim_3).Duration;
        timeShootMachineGunAnim = skeletonAnimation.Skeleton.Data.FindAnimation(shootMachineGun).Duration;

        Fly();
        IdleRandom();
        isChangeSkill = false;
        
    }

    /// <summary>
    /// Left empty, so the base's track 1 shot never plays for this boss.
    /// </summary>
    public override void Shoot(bool loop = false)
    {
    }

    void Fly()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, flyAniName, true);
    }

    public void IdleRandom()
    {
        // While a skin change runs, the idle chain stops here; ChangeSkinAnim restarts it
        // afterward.
        if (isChangeSkill)
        {
            skeletonAnimation.AnimationState.ClearTrack(5);
            return;
        }

        // Range(0, 2) yields 0 or 1, so each light clip is picked about half the time.
        int idleIndex = UnityEngine.Random.Range(0, 2);
        float timeRandom = 0f;
        skeletonAnimation.AnimationState.ClearTrack(5);
        if (idleIndex % 2 == 0)
        {
            skeletonAnimation.AnimationState.SetAnimation(5, idleLight_1, false);
            timeRandom = timeIdleLight_1;
        }
        else
        {
            skeletonAnimation.AnimationState.SetAnimation(5, idleLight_2, false);
            timeRandom = timeIdleLight_2;
        }

        // The next pick fires when the chosen clip ends, unless a skin change has begun since.
        int chain = idleChain;
        Helper.StartActionNotUseCorutines(() => { if (chain == idleChain) IdleRandom(); }, timeRandom);
    }

    public void ChangeSkinAnim(TypePattern pattern)
    {

        isChangeSkill = true;
        idleChain++;
        skeletonAnimation.AnimationState.ClearTrack(5);
        float timePlay = 0f;
        // Only Pattern3 and Pattern5 have a transition and a new skin; any other pattern waits 0
        // seconds and just resumes idling.
        if (pattern == TypePattern.Pattern3)
        {
            skeletonAnimation.AnimationState.SetAnimation(2, ChangeSkinAnim_2, false);
            timePlay = timeChangeSkinAnim_2;
        }
        else if (pattern == TypePattern.Pattern5)
        {
            skeletonAnimation.AnimationState.SetAnimation(2, ChangeSkinAnim_3, false);
            timePlay = timeChangeSkinAnim_3;
        }
        Helper.StartActionNotUseCorutines(() =>
        {
            skeletonAnimation.AnimationState.ClearTrack(2);
            isChangeSkill = false;
            if (pattern == TypePattern.Pattern3)
            {
                ChangeSkin(skinPattern_2);
            }
            else if (pattern == TypePattern.Pattern5)
            {
                ChangeSkin(skinPattern_3);
            }
            IdleRandom();
        }
        , timePlay);
    }

    /// <summary>
    /// Plays a gun clip on track idPosShoot + 5: id 1 plays gun4 on track 6, id 3 plays gun2 on
    /// track 8, and id 4 plays plain gun on track 9.
    /// </summary>
    public void ShootMachineAnim(float rateShoot, int idPosShoot)
    {
        string namePos = "gun";
        skeletonAnimation.AnimationState.ClearTrack(idPosShoot + 5);

        if (idPosShoot != 4)
        {
            namePos += (5 - idPosShoot);
        }
        // Every gun clip is scaled by shootMachineGun's length: a 0.5 s clip with rateShoot 0.25
        // plays at 2x, so one burst fits each shot interval.
        skeletonAnimation.AnimationState.SetAnimation(idPosShoot + 5, namePos, false).timeScale = timeShootMachineGunAnim / rateShoot;
    }

}
