/*
 * State machine for path-following planes: a single path-move state, added once, then initialized
 * and started on each spawn.
 */
using UnityEngine;
public class StateEnemyPlanesController : AbsStateEnemyController
{
    public MoveToPathState moveToPathState;
    public override void InitFisrt()
    {
        moveToPathState = enemyController.mGameObj.AddComponent<MoveToPathState>();
    }
    public override void Init()
    {
        // base.Init runs after the state has started, so updates begin only once the path state is
        // ready.
        currentState = moveToPathState;
        currentState.Init(this);
        currentState.StartState();
        base.Init();
    }

}
