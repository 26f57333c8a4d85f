/*
 * Move state of the Junky Jeep: it patrols like any boss, but stays on each point until its volley
 * is over, which JunkeyJeepBulletWave signals by letting the gun aim again.
 */
using UnityEngine;
public class BossJunkyJeepMoveState : BossMoveState
{
    protected override bool CanLeavePoint()
    {
        return boss.canUpdateAngleGun;
    }
}
