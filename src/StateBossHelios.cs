/*
 * Boss state machine that uses the Helios move state in place of the default boss move.
 */
using UnityEngine;
public class StateBossHelios : StateBossController
{
    public override void InitFisrt()
    {
        bossMoveState = enemyController.mGameObj.AddComponent<BossHeliosMoveState>();
        bossMoveState.Init(this);
    }
}
