/*
 * Fires a short burst from an enemy gun: up to three pooled bullets, 0.15 s apart, with speed
 * scaled by game speed.
 */
using System.Collections;
using UnityEngine;

public class BulletEnemyWave : UbhBaseShot
{
    public const int NUMBER_BULLET_IN_ONE_WAY = 3; // so luong dan ban trong 1 way
    public const float fireRate = 0.15f; // 3 dan / 0.15s

    public float speedGrow;
    public Transform posShot;

    private AbsEnemyController enemy;
    private ScenePlayController sceneController;

    IEnumerator iShoot;

    public GameObject effectGun;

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
        enemy = (AbsEnemyController)character;
        sceneController = enemy.sceneController;
        speedGrow = enemy.dataEnemy.speedBulletGrowFollowGameSpeed;
    }

    private IEnumerator ShotCoroutine()
    {
        // The angle is captured once, so the whole burst keeps the direction the gun had when it
        // began.
        var angle = enemy.m_AngleGun;

        for (int i = 0; i < NUMBER_BULLET_IN_ONE_WAY; ++i)
        {
            // The burst stops as soon as the enemy is no longer more than 3 units above the
            // player's ship.
            if (enemy.transform.position.y - 3f < sceneController.shipController.transform.position.y)
            {
                break;
            }
            var bullet = ScenePlayController.instance.poolManager.SpawnBullet((int)idWeapon);
            bullet.gameObject.SetActive(true);
            bullet.transform.position = posShot.position;
            effectGun.SetActive(true);
            // Speed grows with game speed. For example, m_bulletSpeed 5, gameSpeed 1.5 and
            // speedGrow 0.4 give 5 × (1 + 0.5 × 0.4) = 6, while gameSpeed 1 keeps the base speed.
            ShotBullet(bullet, m_bulletSpeed * (1f + (enemy.sceneController.gameSpeed - 1f) * speedGrow), angle);
            FinishedShot();
            AudioAssistant.Shot("enemy_shot");
            yield return Yielders.Get(fireRate);
        }

        StopCoroutine(iShoot);
    }


}
