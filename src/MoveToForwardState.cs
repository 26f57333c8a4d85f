/*
 * Forward move of a road enemy: each frame it drives down the screen by its speedMove step
 * (StepMoveEnemyManager), grown with the game speed and slowed by the freeze drone. Above the view
 * it comes in at the fast-show speed; with fastDie it falls at the fast-die speed once below
 * offsetDie. For timeDelayMove seconds after spawning it holds its place, while yPosIfNotDelay
 * moves on as if it had not waited, so SpawnEnemyController spaces the rows the same either way.
 * It plays the appear sound once on screen, and below the view it marks outedCamera and leaves.
 */
using UnityEngine;
public class MoveToForwardState : AbsEnemyState
{
    /// <summary>
    /// How far a hit pushes the enemy back up the road.
    /// </summary>
    private const float DISTANCE_MOVE_COLLIDER = 0.05f;

    protected ScenePlayController sceneController;
    protected StepMoveEnemyManager stepMoveEnemyManager;
    protected Vector3 tempVector3;
    protected float timeDelayMove;
    protected float zoneLimitedTop;
    protected float zoneLimitedDown;

    public override void StartState()
    {
        base.StartState();
        sceneController = enemyController.sceneController;
        stepMoveEnemyManager = sceneController.stepMoveEnemyManager;
        timeDelayMove = enemyController.infoParameter.timeDelayMove;
        zoneLimitedTop = sceneController.cameraFollow.orthographicSize;
        zoneLimitedDown = -sceneController.cameraFollow.orthographicSize - 2f;
        tempVector3 = enemyController.mTrans.position;
    }

    public override void UpdateState()
    {
        if (!isStartState)
            return;
        float step = GetStepMove();
        // The row spacing follows this value, so it moves on during the delay as well.
        enemyController.yPosIfNotDelay -= step;
        if (timeDelayMove > 0)
        {
            timeDelayMove -= Time.deltaTime;
        }
        else
        {
            Move(step);
        }
        CheckAppear();
        CheckOverZone();
    }

    /// <summary>
    /// This frame's drop: the speedMove step times the grow factor of the stage the enemy is in,
    /// times the freeze drone's factor.
    /// </summary>
    protected virtual float GetStepMove()
    {
        DataEnemy dataEnemy = enemyController.dataEnemy;
        float grow;
        if (enemyController.mTrans.position.y > zoneLimitedTop)
        {
            grow = stepMoveEnemyManager.speedGrowFastShow[dataEnemy.speedMoveGrowFollowGameSpeed];
        }
        else if (enemyController.infoParameter.fastDie && enemyController.mTrans.position.y < enemyController.infoParameter.offsetDie)
        {
            grow = stepMoveEnemyManager.speedGrowFastDie[dataEnemy.speedMoveGrowFollowGameSpeed];
        }
        else
        {
            grow = stepMoveEnemyManager.speedGrow[dataEnemy.speedMoveGrowFollowGameSpeed];
        }
        return stepMoveEnemyManager.speedMove[dataEnemy.speedMove] * grow * sceneController.gameSpeedWithFreezeDrone;
    }

    protected virtual void Move(float step)
    {
        tempVector3 = enemyController.mTrans.position;
        tempVector3.y -= step;
        enemyController.mTrans.position = tempVector3;
    }

    protected virtual void CheckAppear()
    {
        if (!enemyController.stateParameter.playedSound && enemyController.mTrans.position.y < zoneLimitedTop)
        {
            enemyController.PlaySoundAppear();
        }
    }

    protected virtual void CheckOverZone()
    {
        if (enemyController.mTrans.position.y < zoneLimitedDown)
        {
            enemyController.stateParameter.outedCamera = true;
            enemyController.DisactiveEnemy();
        }
    }

    /// <summary>
    /// A bullet hit knocks the enemy a little back up the road.
    /// </summary>
    public virtual void MoveCollider()
    {
        if (!isStartState)
            return;
        tempVector3 = enemyController.mTrans.position;
        tempVector3.y += DISTANCE_MOVE_COLLIDER;
        enemyController.mTrans.position = tempVector3;
    }
}
