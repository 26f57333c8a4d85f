/*
 * Fires a boss's twin-muzzle volleys. Each volley spawns one pooled bullet at each of the first
 * two listPosShot points, and the number of volleys and the pause between them come from the
 * boss's current pattern.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class JunkeyJeepBulletWave : UbhBaseShot
{
    public List<Transform> listPosShot;
    public GameObject[] effectGuns;
    AbsBossController boss;

    /// <summary>
    /// Tốc độ đẩy đạn giữa 2 lề trật tự
    /// </summary>
    public float fireRate = 0.09f;
    int numberBullet;

    public override void Init(Object character, int index)
    {
        base.Init(character, index);

        boss = (AbsBossController)character;
        m_bulletSpeed = boss.infoParameter.speedBullet;
    }
    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
        StartCoroutine(ShotCoroutine());
    }

    IEnumerator ShotCoroutine()
    {
        m_bulletNum = 2;
        //LEFT
        numberBullet = boss.dataBossMove.listPattern[boss.typePattern].numberBulletInOneWay;
        // Angle and rotation are read only once, so every volley flies in the same direction.
        // canUpdateAngleGun is set true only after the last volley.
        float angle = boss.m_AngleGun;
        Quaternion rotate = transform.rotation;
        for (int j = 0; j < numberBullet; j++)
        {
            boss.aniController.Shoot(false);

            //LEFT
            for (int i = 0; i < m_bulletNum; ++i)
            {
                UbhBullet bullet = ScenePlayController.instance.poolManager.SpawnBullet((int)idWeapon);
                // An empty pool ends only the current volley, and the outer loop still waits and
                // tries the next one.
                if (bullet == null) break;

                bullet.gameObject.SetActive(true);
                bullet.transform.rotation = rotate;
                bullet.transform.position = listPosShot[i].position;
                effectGuns[i].SetActive(true);

                ShotBullet(bullet, m_bulletSpeed, angle, false, null, 0.0f, false, 0.0f, 0.0f);

                FinishedShot();

                AudioAssistant.Shot("enemy_shot");
            }
            // Example: numberBulletInOneWay 3 gives six bullets and three waits of the pattern's
            // fireRate.
            yield return Yielders.Get(boss.dataBossMove.listPattern[boss.typePattern].fireRate);
        }
        boss.canUpdateAngleGun = true;
    }
}
