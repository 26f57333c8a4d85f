/*
 * Drone that, every distTimeShoot seconds, calls the ship's HP with its damage value negated, and
 * switches the ship's drone HP effect on when the drone is enabled and off when it is disabled.
 */
using UnityEngine;

public class RepairlDroneController : BaseDroneController
{
    float tempTimeCount;
    public override void UpdateFrame()
    {
        base.UpdateFrame();

    }

    public override void Shoot()
    {
        tempTimeCount += Time.deltaTime;
        if (tempTimeCount > inforParameterDrone.distTimeShoot)
        {
            tempTimeCount = 0;
            RepairCharacter();
        }
    }

    void RepairCharacter()
    {
        scenePlayController.shipController.HP(-inforParameterDrone.damage, true);
    }

    protected override void OnDroneEnable()
    {
        scenePlayController.shipController.itemVehicleController.fxDroneHp.SetActive(true);
    }

    /// <summary>
    /// Turns the effect off only when exactly one in-use drone position holds a repair drone; with
    /// two such positions the effect stays on.
    /// </summary>
    protected override void OnDroneDisable()
    {
        var listDronePositions = scenePlayController.shipController.publicInfo.listDronePosition;
        int countDrone = 0;
        for (int i = 0; i < listDronePositions.Count; i++)
        {
            if (listDronePositions[i].isBeUsing)
            {
                if (listDronePositions[i].typeDrone == IdDrone.DRONE_REPAIR)
                    countDrone++;
            }
        }
        if (countDrone == 1)
            scenePlayController.shipController.itemVehicleController.fxDroneHp.SetActive(false);
    }


}
