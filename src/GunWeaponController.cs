/*
 * A weapon that initialises every wave in listWave and fires them all, using a wave count cached
 * at init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GunWeaponController : AbsWeaponController
{
    public List<UbhBaseShot> listWave;
    protected int countWave;

    public override void InitBullet(UnityEngine.Object character)
    {
        // The count is cached here, so waves added to listWave later are neither initialised nor
        // fired.
        countWave = listWave.Count;
        for(int i=0;i<countWave;++i)
        {
            listWave[i].Init(character, i);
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
