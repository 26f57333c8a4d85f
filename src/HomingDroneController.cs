/*
 * Drone that hands itself to its weapon controller once, then fires the weapon each time more than
 * distTimeShoot seconds have built up.
 */
using UnityEngine;

public class HomingDroneController : BaseDroneController
{
    private float tempTimeCount = 0;


    public override void InitConstant(int id, ObjectPoolManager pool)
    {
        base.InitConstant(id, pool);
        weaponController.InitBullet(this);
    }

    public override void UpdateFrame()
    {
        base.UpdateFrame();
    }

    public override void Shoot()
    {

        tempTimeCount += Time.deltaTime;
        // The test is strictly greater and the leftover is dropped: with distTimeShoot 0.5 and
        // 0.016 s frames, it fires on the 32nd frame.
        if (tempTimeCount > inforParameterDrone.distTimeShoot)
        {
            tempTimeCount = 0;
            weaponController.Shoot();
        }
    }

    
}
