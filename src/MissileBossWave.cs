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
        enemy = (ShootEnemy)character;
    }

    private void HandleShoot()
    {
        var b = ScenePlayController.instance.poolManager.SpawnBullet((int)idWeapon);
        b.gameObject.SetActive(true);
        b.transform.position = posShot.position;
        ShotBullet(b, m_bulletSpeed, enemy.m_AngleGun);
        FinishedShot();
    }
}
