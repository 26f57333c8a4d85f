/*
 * A Helios boss weapon that adds a rocket wave to the normal waves: Shoot fires only the rocket
 * wave, while ShootBulletNormal fires the listWave waves.
 */
using UnityEngine;

public class HeliosWeaponController : BossWeaponController
{

    public UbhBaseShot waveRocket;

    public override void InitBullet(Object character)
    {
        base.InitBullet(character);
        if (waveRocket != null)
        {
            // The rocket wave gets index 0, the same as the first normal wave.
            waveRocket.Init(character, 0);
            waveRocket.index = 0;
        }
    }

    public override void Shoot()
    {
        ShootRocket();
    }

    public virtual void ShootRocket()
    {
        waveRocket.Shoot();
    }

    public virtual void ShootBulletNormal()
    {
        for (int i = 0; i < listWave.Count; ++i)
        {
            listWave[i].Shoot();
        }
    }
}
