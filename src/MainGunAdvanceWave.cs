/*
 * Fires the main gun's advanced weapon using the ship's advance damage, bullet type, count and
 * speed. SetBullet sets these once, and they are not reread on each shot. A shot passes the
 * guards, sets m_shooting, maps the count to muzzles through the inherited SetUpPositionBullet and
 * plays the gun type's sound. It then spawns pooled bullets whose pattern follows idGunAdvance:
 * homing rockets, a random single spread, an angled fan or a staggered piercing row.
 */
using DG.Tweening;
using UnityEngine;

public class MainGunAdvanceWave : MainGunBulletWave
{
    private readonly float DISTANCE_TWO_ANGLE = 12f; //góc bắn và góc của aoe
    private readonly float DISTANCE_TWO_DISTANCE_X = 0.3f; //khoảng cách đạn bắn ra của piercing
    private readonly float DISTANCE_TWO_DISTANCE_Y = 0.1f; //khoảng cách đạn bắn ra của piercing

    public override void SetBullet()
    {
        m_damage = ship.infoParameterShip.advanceMainGunDamage;
        idWeapon = DataConfig.CONVERT_GUN_ADVANCE_TO_BULLET[ship.infoParameterShip.idGunAdvance];
        m_bulletNum = ship.infoParameterShip.advanceMainGunCount;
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
        SetUpSound();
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
            v3_Position = listPos[i].position;
            bullet.transform.position = v3_Position;

            if (ship.infoParameterShip.idGunAdvance == IndexGunSet.HOMING)
            {
                var homingTarget = GetTargetHomingRocket();

                if (homingTarget == null)
                {
                    bullet.gameObject.SetActive(false);
                }

                // Integer Random.Range excludes the top value. Cases 0 and 1 (40%) launch between
                // -80 and -41 degrees, cases 2 and 3 (40%) between 40 and 79, and case 4 (20%)
                // between -40 and 39.
                switch (Random.Range(0, 5))
                {
                    case 0:
                    case 1:
                    {
                        m_angle = Random.Range(-80, -40);
                        break;
                    }
                    case 2:
                    case 3:
                    {
                        m_angle = Random.Range(40, 80);
                        break;
                    }
                    case 4:
                    {
                        m_angle = Random.Range(-40, 40);
                        break;
                    }
                }

                ShotBullet(bullet, m_bulletSpeed, m_angle, true, homingTarget, 240f);
            }
            else if (ship.infoParameterShip.idGunAdvance == IndexGunSet.ONE_BULLET)
            {
                // Float Random.Range returns a value between the bounds in either order, so each
                // bullet leaves within 15 degrees of straight.
                m_angle = Random.Range(15f, -15f);
                ShotBullet(bullet, m_bulletSpeed, m_angle);
            }
            else if (ship.infoParameterShip.idGunAdvance == IndexGunSet.AOE)
            {
                // Fans the bullets 12 degrees apart around the centre; for example, 3 bullets get
                // -12, 0 and 12.
                m_angle = CalculateAngle(i, DISTANCE_TWO_ANGLE);
                ShotBullet(bullet, m_bulletSpeed, m_angle);
            }
            else if (ship.infoParameterShip.idGunAdvance == IndexGunSet.PIERCING)
            {
                m_angle = 0;
                // Each piercing bullet takes the centre muzzle's x plus a 0.3-step offset and
                // rises by its Y offset.
                v3_Position.x = listPosShot[6].position.x + CalculatePositionPiercingX(i);
                v3_Position.y += CalculatePositionPiercingY(i);
                bullet.transform.position = v3_Position;
                ShotBullet(bullet, m_bulletSpeed, m_angle);
            }
            else
            {
                ShotBullet(bullet, m_bulletSpeed, m_angle);
            }

            bullet.damage = m_damage;
            FinishedShot();
        }
    }

    //SET UP ÂM THANH

    //ÂM THANH SHOT ĐẠN
    private void SetUpSound()
    {
        // Returns for a zero count, and gun types other than these four play no sound.
        if (m_bulletNum == 0)
        {
            return;
        }

        if (ship.infoParameterShip.idGunAdvance == IndexGunSet.ONE_BULLET)
        {
            AudioAssistant.Shot("advance_gun_01");
        }
        else if (ship.infoParameterShip.idGunAdvance == IndexGunSet.PIERCING)
        {
            AudioAssistant.Shot("advance_gun_02");
        }
        else if (ship.infoParameterShip.idGunAdvance == IndexGunSet.AOE)
        {
            AudioAssistant.Shot("advance_gun_03");
        }
        else if (ship.infoParameterShip.idGunAdvance == IndexGunSet.HOMING)
        {
            AudioAssistant.Shot("advance_gun_04");
        }
    }


    //POSITION
    private float CalculatePositionPiercingX(int indexBullet)
    {
        // Centres the indices on zero in 0.3 steps. Four bullets start at -(0.15 + 1 * 0.3) =
        // -0.45, giving -0.45, -0.15, 0.15 and 0.45; three give -0.3, 0 and 0.3. (m_bulletNum - 2)
        // / 2 is integer division.
        float distanceTwoAngle = 0f;

        if (m_bulletNum % 2 == 0)
        {
            distanceTwoAngle -= DISTANCE_TWO_DISTANCE_X / 2f + (m_bulletNum - 2) / 2 * DISTANCE_TWO_DISTANCE_X;
        }
        else
        {
            distanceTwoAngle -= (m_bulletNum - 1) / 2 * DISTANCE_TWO_DISTANCE_X;
        }

        distanceTwoAngle += indexBullet * DISTANCE_TWO_DISTANCE_X;
        return distanceTwoAngle;
    }

    //POSITION
    private float CalculatePositionPiercingY(int indexBullet)
    {
        float positionY = 0;
        // Offsets rise by 0.1 toward the middle and fall after it. With 5 bullets m_bulletNum / 2
        // is 2, giving 0, 0.1, 0.2, 0.1 and 0, so the centre bullet leads.
        if (indexBullet < m_bulletNum / 2)
        {
            positionY += indexBullet * DISTANCE_TWO_DISTANCE_Y;
        }
        else
        {
            positionY += (m_bulletNum - indexBullet - 1) * DISTANCE_TWO_DISTANCE_Y;
        }

        return positionY;
    }

    //HOMING
    public virtual Transform GetTargetHomingRocket()
    {
        // Virtual so a subclass can choose a different homing target; here the scene controller
        // picks one.
        return ScenePlayController.instance.GetRandomEnemyWithBoss();
    }
}
