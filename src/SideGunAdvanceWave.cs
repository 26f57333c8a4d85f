/*
 * Side-gun form of the advanced weapon. SetBullet sets only the bullet type and speed, leaving
 * m_damage and m_bulletNum unchanged. ShotCoroutine fills the muzzle positions without rereading
 * the count. Homing guns aim each bullet at a random enemy; other types fire at the current
 * m_angle.
 */
using DG.Tweening;
using UnityEngine;

public class SideGunAdvanceWave : MainGunBulletWave
{
    public override void SetBullet()
    {
        idWeapon = DataConfig.CONVERT_GUN_ADVANCE_TO_BULLET[ship.infoParameterShip.idGunAdvance];
        m_bulletSpeed = ship.infoParameterShip.speedAdvanceBullet;
    }

    public override void ShotCoroutine()
    {
        if (m_bulletNum <= 0 || m_bulletSpeed <= 0f || m_shooting)
        {
            return;
        }

        m_shooting = true;

        SetUpPositionBullet();

        SetUpBullet();
    }

    public override void SetUpBullet()
    {
        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet bullet = Singleton<ObjectPoolManager>.Instance.SpawnBullet((int) idWeapon);
            if (bullet == null)
            {
                break;
            }

            bullet.gameObject.SetActive(true);
            bullet.transform.rotation = transform.rotation;
            // No flash effects are toggled here, unlike the base wave.
            bullet.transform.position = listPos[i].position;

            if (ship.infoParameterShip.idGunAdvance == IndexGunSet.HOMING)
            {
                Transform homingTarget = ScenePlayController.instance.GetRandomEnemy();
                // Each bullet fetches its own random target, so one volley can spread across
                // several enemies.
                ShotBullet(bullet, m_bulletSpeed, m_angle, true, homingTarget, 210f);
            }
            else
            {
                ShotBullet(bullet, m_bulletSpeed, m_angle);
            }

            bullet.damage = m_damage;
            FinishedShot();
        }
    }
}
