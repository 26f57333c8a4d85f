/*
 * A boss weapon that initialises each wave in listWave with the character and its list position,
 * then fires all of them together on Shoot.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossWeaponController : AbsWeaponController
{
    public List<UbhBaseShot> listWave;

    public override void InitBullet(Object character)
    {
        if(listWave != null)
        {
            for (int i = 0; i < listWave.Count; ++i)
            {
                listWave[i].Init(character, i);
                listWave[i].index = i;
            }
        }
    }
    public override void Shoot()
    {
        for (int i = 0; i < listWave.Count; ++i)
        {
            listWave[i].Shoot();
        }
    }
}
