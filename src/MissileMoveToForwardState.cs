/*
 * Forward move of an enemy missile. While it waits out timeDelayMove it slides sideways toward the
 * player's car, locking on to its lane; then it is launched (sound "missile_lanuch") and flies down
 * like any forward enemy.
 */
using UnityEngine;
public class MissileMoveToForwardState : MoveToForwardState
{
    private bool isLaunched;

    public override void StartState()
    {
        base.StartState();
        isLaunched = false;
    }

    public override void UpdateState()
    {
        if (!isStartState)
            return;
        if (timeDelayMove > 0)
        {
            LockOnShip();
        }
        else if (!isLaunched)
        {
            isLaunched = true;
            AudioAssistant.Shot("missile_lanuch");
        }
        base.UpdateState();
    }

    /// <summary>
    /// Moves x toward the car by the missile's own speed step.
    /// </summary>
    private void LockOnShip()
    {
        float step = stepMoveEnemyManager.speedMove[enemyController.dataEnemy.speedMove];
        tempVector3 = enemyController.mTrans.position;
        tempVector3.x = Mathf.MoveTowards(tempVector3.x, sceneController.shipController.mtrans.position.x, step);
        enemyController.mTrans.position = tempVector3;
    }
}
