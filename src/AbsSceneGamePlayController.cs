/*
 * Caches the scene's ScenePlayController singleton for subclasses, setting it before the base
 * initialisation runs.
 */
using UnityEngine;

public class AbsSceneGamePlayController : AbsController
{
    protected ScenePlayController scenePlayController;
    public override void InitConstant()
    {
        scenePlayController = ScenePlayController.instance;
        base.InitConstant();
    }
}
