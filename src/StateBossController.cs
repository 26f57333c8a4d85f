/*
 * Boss state machine with a single move state. The state is added and initialized once in
 * InitFisrt, then made current and started on each spawn; attack patterns are passed on to it.
 */
using UnityEngine;
public class StateBossController : AbsStateEnemyController
{
    public BossMoveState bossMoveState;
    public override void InitFisrt()
    {
        bossMoveState = enemyController.mGameObj.AddComponent<BossMoveState>();
        // Unlike the normal controllers, the state is initialized here once and not again on each
        // spawn.
        bossMoveState.Init(this);
    }
    public virtual void SetIndexPattern(TypePattern typePattern)
    {
        bossMoveState.SetIndexPattern(typePattern);
    }

    public override void Init()
    {
        currentState = bossMoveState;
        currentState.StartState();
        // base.Init runs last, so isInit turns true only after the state has started.
        base.Init();
    }
}
