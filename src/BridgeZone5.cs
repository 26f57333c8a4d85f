/*
 * Animated bridge decoration that starts one of three traffic animations on each spawn.
 */
using UnityEngine;
using Spine.Unity;

public class BridgeZone5 : AbsDecorateController
{

    [SpineAnimation]
    public string car1Animation;
    [SpineAnimation]
    public string car2Animation;

    SkeletonAnimation animBridge;

    public override void InitFisrt(int id, ObjectPoolManager poolManager)
    {
        base.InitFisrt(id, poolManager);
        // Cached once here because pooled instances are reused across spawns.
        animBridge = gameObject.GetComponent<SkeletonAnimation>();
    }

    public override void Init(ScenePlayController scenePlayController, Vector3 v3PosSpawn)
    {
        base.Init(scenePlayController,v3PosSpawn);

        // Three equal cases: car1 alone on track 0, car2 alone on track 0, or both at once, with
        // car2 on track 1 so it plays over car1.
        int valueRandom = UnityEngine.Random.Range(0, 3);
        animBridge.AnimationState.ClearTrack(1);
        if (valueRandom == 0)
        {
            animBridge.AnimationState.SetAnimation(0, car1Animation, true);
        }
        else if (valueRandom == 1)
        {
            animBridge.AnimationState.SetAnimation(0, car2Animation, true);
        }
        else
        {
            animBridge.AnimationState.SetAnimation(0, car1Animation, true);
            animBridge.AnimationState.SetAnimation(1, car2Animation, true);
        }
    }
}
