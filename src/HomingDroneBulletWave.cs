/*
 * Fires homing drone bullets from the drone's attack points toward the nearest enemy. Init binds
 * the wave to its HomingDroneController and copies the drone's attack point list. Shoot starts
 * ShotCoroutine, which picks spawn points from the bullet count and takes bullets from the scene
 * pool. Each bullet gets the drone's damage and a random spread of up to 10 degrees either way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class HomingDroneBulletWave : UbhBaseShot
{
    [Range(0, 360)]
    [FormerlySerializedAs("_Angle")]
    HomingDroneController ship;
    
    public List<Transform> listPosShot;
    
    /// <summary>
    /// Buffer that ShotCoroutine fills with the spawn points for the current shot; only the first
    /// m_bulletNum entries are read.
    /// </summary>
    Transform[] listPos = new Transform[7];
    
    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
        
        StartCoroutine(ShotCoroutine());
        
    }
    
    /// <summary>
    /// The cast throws if character is not a HomingDroneController, and the attack points are
    /// copied before base.Init runs.
    /// </summary>
    public override void Init(Object character, int index)
    {
        ship = (HomingDroneController) character;
        listPosShot = ship.publicInfor.listTransPointAttack;
        
        base.Init(character, index);
        
    }

    #region Anomalous methods

    public void UpdateLevelBullet(int level)
    { 
        m_bulletNum = level;
    }
       
    #endregion

    #region CoroutineMethods

    /// <summary>
    /// Never yields a value, so the whole shot runs inside the StartCoroutine call. With ship set,
    /// the count is forced to 1, which takes case 1 and fires one bullet from attack point 4, so
    /// the drone needs at least five attack points.
    /// </summary>
    private IEnumerator ShotCoroutine()
    {
        if(ship != null)
            m_bulletNum = 1;
        if (m_bulletNum <= 0 || m_bulletSpeed <= 0.0f)
        {
            yield break;
        }
        
        if (m_shooting)
        {
            yield break;
        }
        
        m_shooting = true;
        
        switch (m_bulletNum)
        {
            case 1:
                listPos[0] = listPosShot[4];
                break;
            case 2:
                listPos[0] = listPosShot[0];
                listPos[1] = listPosShot[1];
                break;
            case 3:
                listPos[0] = listPosShot[4];
                listPos[1] = listPosShot[5];
                listPos[2] = listPosShot[6];
                break;
            case 4:
                listPos[0] = listPosShot[0];
                listPos[1] = listPosShot[1];
                listPos[2] = listPosShot[2];
                listPos[3] = listPosShot[3];
                break;
        }
        
        
        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet bullet = ScenePlayController.instance.poolManager.SpawnBullet((int)idWeapon);
            
            

            if (bullet == null)
            {
                FinishedShot();
                break;
            }
            
            bullet.damage = ship.inforParameterDrone.damage;
            
            bullet.gameObject.SetActive(true);
            bullet.transform.rotation = this.transform.rotation;
            
            bullet.transform.position = listPos[i].position;
            
            // A new angle between -10 and 10 is drawn for each bullet.
            m_angle = Random.Range(-10f, 10f);
            
            ShotBullet(bullet, m_bulletSpeed, m_angle, true, ScenePlayController.instance.GetNearestEnemy(this.transform), 210, true, 20f, 5);
            FinishedShot();
        }
    }
    #endregion
}
