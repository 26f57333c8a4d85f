/*
 * One gun mount on a BossH body: its weapon (the waves of the current skill are built under it),
 * whether the mount is destroyed, and the index of the wave it fires in weapon.listWave.
 */
using System;

[Serializable]
public class SlotAttack
{
    public BossWeaponController weapon;
    public bool isSlotDie;
    public int idUbh;
}
