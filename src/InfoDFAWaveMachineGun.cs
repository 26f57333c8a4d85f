/*
 * Settings of the DFA boss machine-gun skill (SlotSkill.DFA_MachineGun_Info): bullets of one
 * phase, spread downwards angleBetweenDown apart, fired fireRate seconds apart.
 */
public class InfoDFAWaveMachineGun
{
    public IdWeapon idWeapon;
    public float Speed;
    public float Damage;
    public float fireRate;
    public int numBulletInPhase;
    public float angleBetweenDown;
}
