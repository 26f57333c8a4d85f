/*
 * Initializes and fires its shot waves like the advance weapon, but only when listWave already
 * holds waves.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedWeaponController : AbsWeaponController
{
    public List<UbhBaseShot> listWave;
    public List<TypeWaveBullet> ListWaveBulletType;
    public List<Transform> listPoint;

    protected int countWave;

    public override void InitBullet(Object character)
    {
        if (listWave == null)
        {
            // The new list only reserves capacity, so Count and countWave are 0 and Shoot fires
            // nothing.
            listWave = new List<UbhBaseShot>(ListWaveBulletType.Count);
            countWave = listWave.Count;
        }
        else
        {
            countWave = listWave.Count;
            for (int i = 0; i < countWave; ++i)
            {
                listWave[i].Init(character, i);
                listWave[i].index = i;
            }
        }
    }

    public override void Shoot()
    {
        for (int i = 0; i < countWave; ++i)
        {
            listWave[i].Shoot();
        }
    }
}
