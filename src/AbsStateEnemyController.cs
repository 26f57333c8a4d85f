/*
 * Base enemy state machine. InitFisrt builds states once per pooled object, Init marks it running
 * on each spawn, UpdateState calls the current state only while running, and StopStateController
 * halts it on death.
 */
using UnityEngine;
public class AbsStateEnemyController : StateControllerFsm
{
    public AbsEnemyController enemyController;
    public IntroEnemyState introState;
    public virtual void InitFisrt()
    {

    }
    public override void Init()
    {
        // Subclasses set and start currentState before calling this, so updates begin only after a
        // state is ready.
        isInit = true;
    }
    public override void UpdateState()
    {
        if (!isInit)
            return;
        currentState.UpdateState();
    }
    /// <summary>
    /// No-op by default; the normal controller passes it on to its move state.
    /// </summary>
    public virtual void ColliderWithBullet()
    {

    }
    public virtual void StopStateController()
    {
        isInit = false;
    }
}
