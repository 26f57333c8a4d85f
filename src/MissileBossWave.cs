/*
 * A single-missile wave for a ShootEnemy: each Shoot after Init spawns one pooled bullet at
 * posShot, aimed along the enemy's current gun angle.
 */
using UnityEngine;

public class MissileBossWave : UbhBaseShot
{
    private RedVehicleController ship;
    public Transform posShot;
    private ShootEnemy enemy;
    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
        HandleShoot();
    }
    public override void Init(Object character, int index)
    {
        base.Init(character, index);
        // The character must be a ShootEnemy, or the cast throws.
        enemy = (ShootEnemy)character;
    }

    private void HandleShoot()
    {
        var bullet = ScenePlayController.instance.poolManager.SpawnBullet((int)idWeapon);
        bullet.gameObject.SetActive(true);
        bullet.transform.position = posShot.position;
        ShotBullet(bullet, m_bulletSpeed, enemy.m_AngleGun);
        FinishedShot();
    }
}
