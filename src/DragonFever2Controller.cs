/*
 * Drives a Spine dragon for the second fever bonus level. It plays an appear clip, loops a float
 * clip, and starts the laser once the appear clip's length has passed. On the FEVER2 end event it
 * plays a disappear clip, stops the laser and hides itself after that clip. InitFirst must run
 * before Init, since it stores the scene controller and both clip durations. The host calls
 * UpdatFrame to step the laser each frame.
 */
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

public class DragonFever2Controller : MonoBehaviour
{
    public Lazer lazerDragon;
    [SpineAnimation] public string appearAnimationName;
    [SpineAnimation] public string floatAnimationName;
    [SpineAnimation] public string disappearAnimationName;
    public SkeletonAnimation skeletonAnimation;
    private ScenePlayController scenePlayController;
    private float timeAppear;
    private float timeDisappear;

    public void InitFirst(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        // Durations come from the skeleton data, so the delays below follow each clip's length at
        // normal speed.
        this.timeAppear = skeletonAnimation.Skeleton.Data.FindAnimation(appearAnimationName).Duration;
        this.timeDisappear = skeletonAnimation.Skeleton.Data.FindAnimation(disappearAnimationName).Duration;
    }

    public void Init()
    {
        lazerDragon.InitFirst();
        gameObject.SetActive(true);
        SetUpAnimation();
        InitObserver();
        AudioAssistant.Shot("Dragon_transform");
    }

    public virtual void SetUpAnimation()
    {
        skeletonAnimation.AnimationState.SetAnimation(0, appearAnimationName, false).TimeScale = 0.7f;
        skeletonAnimation.AnimationState.AddAnimation(0, floatAnimationName, true, 0);
        CoroutineUtil.After(this, timeAppear, () => { lazerDragon.Init(); });
    }

    public void InitObserver()
    {
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += OnEndBonusLevel;
    }

    public void UpdatFrame()
    {
        lazerDragon.UpdateFrame();
    }

    private void OnEndBonusLevel(IdBonusLevel idBonusLevel)
    {
        if (idBonusLevel == IdBonusLevel.FEVER2)
        {
            // Removing the handler pairs it with the one Init adds, so each activation handles one
            // end event.
            scenePlayController.evenGamePlayManager.OnEndBonusLevel -= OnEndBonusLevel;
            skeletonAnimation.AnimationState.SetAnimation(0, disappearAnimationName, false);
            lazerDragon.EndFrame();
            CoroutineUtil.After(this, timeDisappear, () => { this.gameObject.SetActive(false); });
        }
    }
}
