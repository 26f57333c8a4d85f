/*
 * Bridge decoration that is mirrored at random and kept ten units past the camera bottom before it
 * is recycled.
 */
using UnityEngine;

public class BridgeZone4 : AbsDecorateController
{
    Vector3 scale;

    public override void Init(ScenePlayController scenePlayController, Vector3 v3PosSpawn)
    {
        base.Init(scenePlayController, v3PosSpawn);
        // Set after base.Init, which would otherwise leave the five-unit margin.
        zoneLimitedDown = -sceneController.cameraFollow.orthographicSize - 10f;
    }

    public override void InitPosition(Vector3 v3PosSpawn)
    {
        base.InitPosition(v3PosSpawn);
        // Half of the spawns flip the x scale to -1 and the rest set it to 1, so a flip left over
        // from an earlier reuse is undone.
        bool isFlipped = UnityEngine.Random.Range(0, 2) == 0;
        scale = Vector3.one;
        if (isFlipped)
        {
            scale.x = -1f;
        }
        else
        {
            scale.x = 1f;
        }
        mTrans.localScale = scale;
    }
}
