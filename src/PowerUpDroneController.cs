/*
 * Drone that switches the ship's power-up on while it is enabled and off when it is disabled.
 */
using UnityEngine;

public class PowerUpDroneController : BaseDroneController
{
    protected override void OnDroneEnable()
    {
        base.OnDroneEnable();
        ScenePlayController.instance.shipController.itemVehicleController.ActivePowerUp();
    }

    protected override void OnDroneDisable()
    {
        base.OnDroneDisable();
        ScenePlayController.instance.shipController.itemVehicleController.DeactivePowerUp();
    }
}
