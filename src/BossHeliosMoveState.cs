/*
 * Move state of the Helios boss: it patrols like any boss, and on each point its two side drones
 * fire the pattern's bullets (BossHelios.ShootNormalBullet). A Helios with its own attack states
 * (BossHeliosH) is left to them once it has come in, as in the base state.
 */
using UnityEngine;
public class BossHeliosMoveState : BossMoveState
{
    protected override void OnArrivePoint()
    {
        BossHelios bossHelios = boss as BossHelios;
        if (bossHelios != null)
        {
            bossHelios.ShootNormalBullet();
            return;
        }
        base.OnArrivePoint();
    }
}
