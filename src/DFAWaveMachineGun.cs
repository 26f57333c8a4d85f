/*
 * A machine gun wave for the DFA boss. InitOverride supplies the wave data, slot and boss; then
 * Shoot fires numBulletInPhase single bullets fireRate seconds apart. Each bullet plays the boss's
 * machine gun animation for this slot, and the boss is told the skill is done after the last one.
 */
using System.Collections;
using UnityEngine;
using static VSCFG;
public class DFAWaveMachineGun : UbhBaseShot
{
    protected AbsBossHController boss;

    [SerializeField]
    protected InfoDFAWaveMachineGun infoUbh;

    private int IDSlot;

    public void InitOverride(InfoDFAWaveMachineGun info, int IDSlot, AbsBossHController boss = null)
    {
        m_bulletSpeed = info.Speed;
        m_bulletNum = info.numBulletInPhase;
        this.infoUbh = info;
        this.IDSlot = IDSlot;
        this.boss = boss;
    }

    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
        StartCoroutine(ShotCoroutine());
    }

    private IEnumerator ShotCoroutine()
    {
        // This overrides the count set in InitOverride, so each phase step fires exactly one
        // bullet.
        m_bulletNum = 1;
        float angle = infoUbh.angleBetweenDown;
        Quaternion rotate = transform.rotation;
        for (int i = 0; i < infoUbh.numBulletInPhase; ++i)
        {
            boss.aniController.Shoot(false);
            for (int j = 0; j < m_bulletNum; ++j)
            {
                var bullet = ScenePlayController.instance.poolManager.SpawnBullet((int)infoUbh.idWeapon);
                // An empty pool ends only the inner loop; the outer loop still waits and moves on
                // to the next step.
                if (bullet == null) break;
                bullet.gameObject.SetActive(true);
                bullet.transform.rotation = rotate;
                bullet.transform.position = this.transform.position;
                // The angle passed is 180 minus angleBetweenDown, so 20 gives 160.
                ShotBullet(bullet, m_bulletSpeed, 180f - angle, false);
                bullet.damage = infoUbh.Damage;
                FinishedShot();
                boss.MachineGunDFA_Animation(infoUbh.fireRate, IDSlot);

                AudioAssistant.Shot("Boss3_Shoot_Machine");
            }
            yield return Yielders.Get(infoUbh.fireRate);
        }
        boss.OnSkillInStateAttackDone();

    }
}
