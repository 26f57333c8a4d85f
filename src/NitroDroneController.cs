/*
 * Drone that turns on the ship's booster for its lifetime, timeToDie, when enabled and turns it
 * off again when disabled.
 */
using UnityEngine;

public class NitroDroneController : BaseDroneController
{
    protected override void OnDroneEnable()
    {
        base.OnDroneEnable();
        ScenePlayController.instance.shipController.itemVehicleController.ActiveBooster(inforParameterDrone.timeToDie);
    }

    protected override void OnDroneDisable()
    {
        base.OnDroneDisable();
        ScenePlayController.instance.shipController.itemVehicleController.DeactiveBooster();
    }

    
}
