/*
 * Drone that raises the rep boost events: the activation event when it is enabled and the
 * deactivation event when it is disabled.
 */
using UnityEngine;

public class RepDroneController : BaseDroneController
{
    protected override void OnDroneEnable()
    {
        base.OnDroneEnable();
        ScenePlayController.instance.evenGamePlayManager.OnActiveRepBoost.Invoke();
    }

    protected override void OnDroneDisable()
    {
        base.OnDroneDisable();
        ScenePlayController.instance.evenGamePlayManager.OnDeActiveRepBoost.Invoke();
    }

}
