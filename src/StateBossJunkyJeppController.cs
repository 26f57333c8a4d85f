/*
 * Boss state machine that uses the Junky Jeep move state in place of the default boss move.
 */
using UnityEngine;
public class StateBossJunkyJeppController : StateBossController
{
    public override void InitFisrt()
    {
        bossMoveState = enemyController.mGameObj.AddComponent<BossJunkyJeepMoveState>();
        bossMoveState.Init(this);
    }
}
