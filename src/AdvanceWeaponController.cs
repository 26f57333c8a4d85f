/*
 * Initializes each shot wave in listWave with the character and its index, then fires every wave
 * in list order on each Shoot.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdvanceWeaponController : AbsWeaponController
{
    public List<UbhBaseShot> listWave;

    protected int countWave;

    public override void InitBullet(Object character)
    {
        // Shoot loops over this cached count, so it fires nothing before InitBullet runs.
        countWave = listWave.Count;
        for (int i = 0; i < countWave; ++i)
        {
            listWave[i].Init(character, i);
            listWave[i].index = i;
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
