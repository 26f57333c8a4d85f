/*
 * Fires one side gun. SetBullet takes the side-gun id, damage and speed, and sets the base angle
 * from angleSideGun: positive for LEFT, negated otherwise. The inherited ShotCoroutine rereads the
 * count and picks the muzzles. This SetUpBullet then fires each bullet at that angle, fanning them
 * 8 degrees apart in AOE mode, and shows the single flash in effectGuns[0] when the count is above
 * zero.
 */
using DG.Tweening;
using UnityEngine;

public class SideGunBulletWave : MainGunBulletWave
{
    public TypeSideGun typeSideGun;
    private readonly float DISTANCE_TWO_ANGLE = 8f; //góc bắn và góc của aoe

    public override void SetBullet()
    {
        idWeapon = ship.infoParameterShip.GetBulletId(ParameterVehicle.SUB_GUN);
        m_damage = ship.infoParameterShip.damageSideGun;
        m_bulletSpeed = ship.infoParameterShip.speedBullet;

        if (typeSideGun == TypeSideGun.LEFT)
        {
            m_angle = ship.infoParameterShip.angleSideGun;
        }
        else
        {
            m_angle = -ship.infoParameterShip.angleSideGun;
        }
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
            v3_Position = listPos[i].position;
            bullet.transform.position = v3_Position;

            if (ship.infoParameterShip.idGunAdvance == IndexGunSet.AOE)
            {
                v3_Position.x = listPosShot[6].position.x;
                bullet.transform.position = v3_Position;

                // The fan adds to the side angle; LEFT with angleSideGun 10 and 3 bullets fires at
                // 2, 10 and 18 degrees.
                ShotBullet(bullet, m_bulletSpeed, m_angle + CalculateAngle(i, DISTANCE_TWO_ANGLE));
            }
            else
            {
                ShotBullet(bullet, m_bulletSpeed, m_angle);
            }

            bullet.damage = m_damage;

            FinishedShot();
        }

        // effectGuns must hold at least one element, since only index 0 is used.
        effectGuns[0].SetActive(false);
        if (m_bulletNum > 0)
        {
            effectGuns[0].SetActive(true);
        }
    }
   
}
