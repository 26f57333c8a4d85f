/*
 * Plays the title's appear animation once on track 0, then queues the looping idle animation to
 * start when appear ends.
 */
using Spine.Unity;
using UnityEngine;

public class TitleGame : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;

    [SpineAnimation]
    public string appearAnimationName;

    [SpineAnimation]
    public string idleAnimationName;

    private void Start()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, appearAnimationName, false);
        skeletonAnimation.AnimationState.AddAnimation(0, idleAnimationName, true, 0);
    }
}
