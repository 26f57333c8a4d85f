/*
 * State machine for missiles: the missile's own forward-move state is kept in the base
 * forward-state field, added once, then initialized and started on each spawn.
 */
using UnityEngine;

public class StateMissileController : AbsStateEnemyController
{
    public MoveToForwardState moveToForwardState;
    public override void InitFisrt()
    {
        // The missile state is stored in a MoveToForwardState field, so it must derive from that
        // type.
        moveToForwardState = enemyController.mGameObj.AddComponent<MissileMoveToForwardState>();
    }
    public override void Init()
    {
        currentState = moveToForwardState;
        currentState.Init(this);
        currentState.StartState();
        base.Init();
    }
}
