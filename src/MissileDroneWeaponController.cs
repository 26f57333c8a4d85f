/*
 * Holds the missile drone's bullet waves and fires every one of them on each Shoot; InitBullet
 * sets countWave, so it has to run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissileDroneWeaponController : AbsWeaponController
{
    public List<UbhBaseShot> listWave;
    public List<TypeWaveBullet> ListWaveBulletType;
    
    public List<Transform> listPoint;
    
    protected int countWave;
    
    public override void InitBullet(Object character)
    {
        if (listWave == null)
        {
            countWave = ListWaveBulletType.Count;
            listWave = new List<UbhBaseShot>(countWave);
            for (int i = 0; i < countWave; i++)
            {
            }
        }
        else
        {
            // Each assigned wave is bound to the character and receives its list position as its
            // index.
            countWave = listWave.Count;
            
            for (int i = 0; i < countWave; i++)
            {
                listWave[i].Init(character, i);
                listWave[i].index = i;
            }
        }
    }

    public override void Shoot()
    {
        for (int i = 0; i < countWave; i++)
        {
            listWave[i].Shoot();
        }
    }
}
