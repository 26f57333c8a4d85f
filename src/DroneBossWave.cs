/*
 * A drone weapon wave. SetUpWayShoot copies the bullet count, fire rate and damage from the drone
 * data, then each Shoot fires that many pooled bullets from posShot at the fixed rotate angle,
 * fireRate seconds apart.
 */
using UnityEngine;
using System.Collections;
public class DroneBossWave : UbhBaseShot
{
    [HideInInspector]
    public float damageBullet;
    public float rotate;
    public Transform posShot;

    private ScenePlayController sceneController;
    private IEnumerator iShoot;
    public GameObject effectGun;

    [HideInInspector]
    public float fireRate = 0.2f;
    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
        iShoot = ShotCoroutine();
        StartCoroutine(iShoot);
    }
    public override void Init(Object character, int index)
    {
        base.Init(character, index);
    }
    public void SetUpWayShoot(DataDroneBoss dataDroneBoss)
    {
        m_bulletNum = dataDroneBoss.numberBullet;
        fireRate = dataDroneBoss.firerate;
        damageBullet = dataDroneBoss.damage;
    }
    private IEnumerator ShotCoroutine()
    {
        for (int i = 0; i < m_bulletNum; ++i)
        {
            var bullet = ScenePlayController.instance.poolManager.SpawnBullet((int)idWeapon);
            // Each spawned bullet's damage is overwritten with the value stored by SetUpWayShoot.
            bullet.damage = damageBullet;
            bullet.gameObject.SetActive(true);
            bullet.transform.position = posShot.position;
            effectGun.SetActive(true);
            ShotBullet(bullet, m_bulletSpeed, rotate);
            FinishedShot();
            AudioAssistant.Shot("enemy_shot");
            yield return Yielders.Get(fireRate);
        }

        StopCoroutine(iShoot);
    }

}
