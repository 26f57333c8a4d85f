/*
 * Drives a character's Spine skeleton. Track 0 carries movement: a turn clip is stretched to a
 * requested duration and then falls back into the looping run clip. Shot clips from the shoot
 * array play on tracks the caller chooses, and the gun bone can be rotated directly. Init must run
 * first, since it caches the gun bone and the turn-clip durations that the turn methods divide by.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class AniController : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public AnimationReferenceAsset[] shoot;

    [SpineAnimation]
    public string goLeftAnimationName;
    [SpineAnimation]
    public string goRightAnimationName;
    [SpineAnimation]
    public string goLeft2AnimationName;
    [SpineAnimation]
    public string goLeft2EndAnimationName;
    [SpineAnimation]
    public string goRight2AnimationName;
    [SpineAnimation]
    public string goRight2EndAnimationName;
    [SpineAnimation]
    public string runAnimationName;
    [SpineAnimation]
    public Spine.Animation shootingAnim1;

    [SpineBone(dataField: "skeletonAnimation")]
    public string sboneGun;
    public Bone boneGun;

    float timePlayGoLeft;
    float  timePlayGoRight;
    float timePlayGoLeft2;
    float timePlayGoRight2;

    public virtual void Init()
    {
        // FindBone returns null for an unknown name, and RotateGun checks for that.
        boneGun = skeletonAnimation.Skeleton.FindBone(sboneGun);
        timePlayGoLeft = skeletonAnimation.Skeleton.Data.FindAnimation(goLeftAnimationName).Duration;
        timePlayGoRight = skeletonAnimation.Skeleton.Data.FindAnimation(goRightAnimationName).Duration;
        timePlayGoLeft2 = skeletonAnimation.Skeleton.Data.FindAnimation(goLeft2AnimationName).Duration;
        timePlayGoRight2 = skeletonAnimation.Skeleton.Data.FindAnimation(goRight2AnimationName).Duration;

    }

    /// <summary>
    /// Turns shorter than half a second use the quick clip; longer ones use the long clip followed
    /// by its end clip.
    /// </summary>
    public virtual void GoLeft(float timePlay)
    {
        // Clearing drops anything queued, so a new turn replaces an unfinished one.
        skeletonAnimation.AnimationState.ClearTrack(0);
        if (timePlay < 0.5f)
        {
            // Scaling by clip length over timePlay makes the clip end after timePlay seconds: a
            // 0.3 s clip with timePlay 0.2 plays at 1.5x.
            skeletonAnimation.AnimationState.SetAnimation(0, goLeftAnimationName, false).timeScale = timePlayGoLeft / timePlay;
        }
        else
        {
            skeletonAnimation.AnimationState.SetAnimation(0, goLeft2AnimationName, false).timeScale = timePlayGoLeft2 / timePlay;
            // The end clip plays at normal speed after the stretched clip.
            skeletonAnimation.AnimationState.AddAnimation(0, goLeft2EndAnimationName, false, 0f);
        }
       
        // Queued last so the character returns to running once the turn finishes.
        skeletonAnimation.AnimationState.AddAnimation(0, runAnimationName, true, 0f);
    }

    public virtual void GoRight(float timePlay)
    {
        skeletonAnimation.AnimationState.ClearTrack(0);
        if (timePlay<0.5f)
        {
            skeletonAnimation.AnimationState.SetAnimation(0, goRightAnimationName, false).timeScale = timePlayGoRight / timePlay;
        }    
        else
        {
            skeletonAnimation.AnimationState.SetAnimation(0, goRight2AnimationName, false).timeScale = timePlayGoRight2 / timePlay;
            skeletonAnimation.AnimationState.AddAnimation(0, goRight2EndAnimationName, false, 0f);
        }
        skeletonAnimation.AnimationState.AddAnimation(0, runAnimationName, true, 0f);
    }

    public virtual void RunMode()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, runAnimationName, true);
    }

    public virtual void ChangeSkin(string skinName)
    {
        skeletonAnimation.skeleton.SetSkin(skinName);
    }

    public virtual void RotateGun(float angle)
    {
        // Sets the bone's local rotation in degrees, replacing the previous angle rather than
        // adding to it.
        if (boneGun != null)
            boneGun.Rotation = angle;
    }

    public virtual void Shoot(int layerShot,int indexAniShot, bool loop = false)
    {
        // Replaces whatever is on layerShot immediately, whereas AddShoot queues its clip after
        // the current entry with no delay.
        skeletonAnimation.AnimationState.SetAnimation(layerShot, shoot[indexAniShot], loop);
    }

    public virtual void AddShoot(int layerShot, int indexAniShot, bool loop = false)
    {
        skeletonAnimation.AnimationState.AddAnimation(layerShot, shoot[indexAniShot], loop, 0f);
    }

    public virtual void Shoot(bool loop = false)
    {
        // Track 1 layers the first shot clip over the movement on track 0.
        skeletonAnimation.AnimationState.SetAnimation(1, shoot[0], loop);
    }

}
