/*
 * Fires straight missile volleys from the drone's attack points. Init binds the wave to its
 * MissileDroneController. Each Shoot runs ShotCoroutine, which takes the missile count from the
 * drone's main gun level, maps it to spawn points and launches pooled bullets along the wave's
 * rotation at m_angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissileDroneBulletWave : UbhBaseShot
{
   MissileDroneController ship;
    
    public List<Transform> listPosShot;
    
    Transform[] listPos = new Transform[7];
    
    
    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
        
        StartCoroutine(ShotCoroutine());
        
    }
        
    public override void Init(Object character, int index)
    {
        ship = (MissileDroneController) character;
        listPosShot = ship.publicInfor.listTransPointAttack;
        
        base.Init(character, index);
        
        
    }
    public void UpdateLevelBullet(int level)
    { 
        m_bulletNum = level;
    }
        
    #region CoroutineMethods

    private IEnumerator ShotCoroutine()
    {
        // The level sets the count: 1 uses point 4, 2 uses points 0 and 1, 3 uses points 4 to 6,
        // and 4 uses points 0 to 3. A level above 4 matches no case, so listPos keeps the points
        // stored by earlier shots.
        if(ship != null)
        m_bulletNum = ship.inforParameterDrone.levelMainGun;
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

            // An empty pool ends the volley early, and bullets already launched stay in flight.
            if (bullet == null)
            {
                FinishedShot();
                break;
            } 
           
            bullet.transform.rotation = this.transform.rotation;
            
            bullet.transform.position = listPos[i].position;
               
            bullet.gameObject.SetActive(true);
            
            // There is no homing target, so the missile keeps its launch angle.
            ShotBullet(bullet, m_bulletSpeed, m_angle, false, null, 0f, false, 0f, 0f);
            FinishedShot();
        }
    }
    #endregion
}
