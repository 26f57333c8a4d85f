/*
 * Base enemy state: Init caches the owning state controller and its enemy for subclasses, and
 * StartState and EndState only switch isStartState.
 */
using UnityEngine;
public class AbsEnemyState : StateFsm
{
    protected AbsEnemyController enemyController;
    protected AbsStateEnemyController stateController;
    public override void Init(StateControllerFsm stateController)
    {
        // The cast requires the controller to be an AbsStateEnemyController.
        this.stateController = (AbsStateEnemyController)stateController;
        enemyController = this.stateController.enemyController;
        isInit = true;
    }
    public override void StartState()
    {
        isStartState = true;
    }
    public override void EndState()
    {
        isStartState = false;
    }
    public override void UpdateState()
    {

    }
}
