/*
 * Base main-gun wave. Init takes the ship, this wave index's muzzle list and the bullet settings.
 * On each Shoot, unless the wave is uninitialised or either fever state is on, it rereads the
 * bullet count, picks one muzzle per bullet into listPos and spawns pooled bullets. listPos is
 * scratch state shared by SetUpPositionBullet and SetUpBullet, so it is refilled before every
 * volley. ShotCoroutine returns while m_shooting is set. Subclasses override SetBullet,
 * IsAllowShot and SetUpBullet to change the pattern.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MainGunBulletWave : UbhBaseShot
{
    public float m_damage;
    protected AbsVehicleController ship;
    private readonly float DISTANCE_TWO_ANGLE = 12f;
    public List<Transform> listPosShot;
    public GameObject[] effectGuns;

    /// <summary>
    /// Holds seven muzzles, so SetUpBullet works only for bullet counts up to seven.
    /// </summary>
    protected Transform[] listPos = new Transform[7];

    //VECTOR
    protected Vector3 v3_Position = Vector3.zero;

    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
        
        if (!IsAllowShot())
        {
            return;
        }

        ShotCoroutine();
    }

    protected virtual bool IsAllowShot()
    {
        return !ship.stateParameterShip.isFever1 && !ship.stateParameterShip.isFever2;
    }


    public override void Init(Object character, int index)
    {
        // The cast throws if character is not an AbsVehicleController; SetBullet runs last, once
        // ship and listPosShot are set.
        ship = (AbsVehicleController) character;
        listPosShot = ship.publicInfo.GetListPosBullet(index);
        base.Init(character, index);
        SetBullet();
    }

    public virtual void SetBullet()
    {
        idWeapon = ship.infoParameterShip.GetBulletId(ParameterVehicle.MAIN_GUN);
        m_damage = ship.infoParameterShip.damageMainGun;
        m_bulletSpeed = ship.infoParameterShip.speedBullet;
    }

    public virtual void ShotCoroutine()
    {
        if (ship != null)
        {
            // The count is reread on every shot, so a changed count applies at once; with no ship
            // the previous count is kept.
            m_bulletNum = ship.infoParameterShip.GetNumberBullet(index);
        }

        if (m_bulletNum <= 0 || m_bulletSpeed <= 0f)
        {
            return;
        }

        if (m_shooting)
        {
            return;
        }

        m_shooting = true;

        SetUpPositionBullet();

        SetUpBullet();
    }

    public virtual void SetUpPositionBullet()
    {
        // Odd counts use the centred muzzles from index 6 up, and even counts use those from index
        // 0. Five bullets therefore need 11 entries in listPosShot, and seven or more use indices
        // 0 to 6.
        switch (m_bulletNum)
        {
            case 1:
            {
                listPos[0] = listPosShot[6];
                break;
            }
            case 2:
            {
                listPos[0] = listPosShot[0];
                listPos[1] = listPosShot[1];
                break;
            }
            case 3:
            {
                listPos[0] = listPosShot[6];
                listPos[1] = listPosShot[7];
                listPos[2] = listPosShot[8];
                break;
            }
            case 4:
            {
                listPos[0] = listPosShot[0];
                listPos[1] = listPosShot[1];
                listPos[2] = listPosShot[2];
                listPos[3] = listPosShot[3];
                break;
            }
            case 5:
            {
                listPos[0] = listPosShot[6];
                listPos[1] = listPosShot[7];
                listPos[2] = listPosShot[8];
                listPos[3] = listPosShot[9];
                listPos[4] = listPosShot[10];
                break;
            }
            case 6:
            {
                listPos[0] = listPosShot[0];
                listPos[1] = listPosShot[1];
                listPos[2] = listPosShot[2];
                listPos[3] = listPosShot[3];
                listPos[4] = listPosShot[4];
                listPos[5] = listPosShot[5];
                break;
            }
            default:
            {
                listPos[0] = listPosShot[0];
                listPos[1] = listPosShot[1];
                listPos[2] = listPosShot[2];
                listPos[3] = listPosShot[3];
                listPos[4] = listPosShot[4];
                listPos[5] = listPosShot[5];
                listPos[6] = listPosShot[6];
                break;
            }
        }
    }

    public virtual void SetUpBullet()
    {
        // All gun flashes go off first, then one comes back on per bullet fired, so unused muzzles
        // show none.
        for (int i = 0; i < effectGuns.Length; i++)
        {
            effectGuns[i].SetActive(false);
        }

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

            if (i < effectGuns.Length)
            {
                if (!effectGuns[i].activeInHierarchy)
                {
                    effectGuns[i].SetActive(true);
                }

                effectGuns[i].transform.position = listPos[i].position;
            }

            // Reset for each bullet so one bullet's fan angle does not carry over to the next.
            m_angle = 0f;
            if (ship.infoParameterShip.idGunAdvance == IndexGunSet.AOE)
            {
                // AOE bullets all start at the centre muzzle's x and keep their own y, spreading
                // only by angle.
                v3_Position.x = listPosShot[6].position.x;
                bullet.transform.position = v3_Position;
                m_angle = CalculateAngle(i, DISTANCE_TWO_ANGLE);
            }

            ShotBullet(bullet, m_bulletSpeed, m_angle);
            bullet.damage = m_damage;

            FinishedShot();
        }
    }

    /// <summary>
    /// Returns a symmetric fan offset. Odd counts start at -((n - 1) / 2) * step and even counts at
    /// -(step / 2 + ((n - 2) / 2) * step), both with integer division. With step 12, 4 bullets get
    /// -18, -6, 6 and 18, and 3 get -12, 0 and 12.
    /// </summary>
    protected float CalculateAngle(int indexBullet, float distanceTwoAngle)
    {
        float angle = 0f;
        if (m_bulletNum % 2 == 0)
        {
            angle -= distanceTwoAngle / 2f + (m_bulletNum - 2) / 2 * distanceTwoAngle;
        }
        else
        {
            angle -= (m_bulletNum - 1) / 2 * distanceTwoAngle;
        }

        angle += indexBullet * distanceTwoAngle;
        return angle;
    }
}
