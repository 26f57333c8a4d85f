/*
 * Out-of-lane decoration that, when disabled after Init, goes back to the light pool and the
 * scene's light list instead of the decoration ones.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class AbsDecorateOutLaneController : AbsDecorateController
{
    protected override void OnDisable()
    {
        if (!isInit)
            return;

        sceneController.listLights.Remove(this);

        sceneController.poolManager.dicLights[id].Store(this);
    }

}
