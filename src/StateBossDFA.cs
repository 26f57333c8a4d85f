/*
 * Boss state machine that uses the DFA move state in place of the default boss move.
 */
using UnityEngine;
public class StateBossDFA : StateBossController
{
    public override void InitFisrt()
    {
        bossMoveState = enemyController.mGameObj.AddComponent<BossDFAMoveState>();
        bossMoveState.Init(this);
    }
}
