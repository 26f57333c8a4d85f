/*
 * State machine for normal enemies: a single forward-move state, added once and initialized and
 * started on each spawn; bullet hits are passed to it.
 */
using UnityEngine;
public class StateEnemyNormalController : AbsStateEnemyController
{
    public MoveToForwardState moveToForwardState;
    public override void InitFisrt()
    {
        moveToForwardState = enemyController.mGameObj.AddComponent<MoveToForwardState>();
    }
    public override void Init()
    {
        currentState = moveToForwardState;
        // The state is initialized again on each spawn, so it links to this controller after reuse
        // from the pool.
        currentState.Init(this);
        currentState.StartState();
        base.Init();
    }
    public override void ColliderWithBullet()
    {
        // Passes a bullet hit on to the move state.
        moveToForwardState.MoveCollider();
    }
}
