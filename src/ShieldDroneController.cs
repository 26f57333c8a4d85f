/*
 * Drone that spins its rotating item each frame and, when enabled, gives the ship armour through
 * ActiveAmor with 200 and its timeToDie. Disabling it adds nothing beyond the base behaviour.
 */
using UnityEngine;

public class ShieldDroneController : BaseDroneController
{
    [SerializeField]
    private RotateItem rotateItem;

    public override void InitConstant(int id, ObjectPoolManager pool)
    {
        base.InitConstant(id, pool);
        rotateItem.Init();

    }

    public override void UpdateFrame()
    {
        base.UpdateFrame();
        rotateItem.Rotate();
    }

    protected override void OnDroneEnable()
    {
        base.OnDroneEnable();
        ScenePlayController.instance.shipController.itemVehicleController.ActiveAmor(200, inforParameterDrone.timeToDie);
    }

    protected override void OnDroneDisable()
    {
        base.OnDroneDisable();
    }
}
