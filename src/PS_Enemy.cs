/*
 * Particle effect that acts as a falling enemy: it scrolls down with the game speed and leaves
 * play when its particles finish or it passes below y = -7. It removes itself from
 * scenePlayController.listObjectController before deactivating, which keeps it out of the update
 * loop, and OnDisable returns it to its pool.
 */
using UnityEngine;

public class PS_Enemy : AbsObjectController
{
    protected ParticleSystem ps;
    private Vector3 tempVector3;
    private DataEnemy dataEnemy;

    public bool canMove;
    private StepMoveEnemyManager stepSpeedManager;
    
    protected override void OnDisable()
    {
        poolManage.dicPoolGameObj[id].Store(gameObject);
    }
    
    public override void InitFisrt(int id, ObjectPoolManager poolManage)
    {
        base.InitFisrt(id, poolManage);
        ps = GetComponent<ParticleSystem>();
    }

    public override void Init(Vector3 posStart)
    {
        base.Init(posStart);
        stepSpeedManager = scenePlayController.stepMoveEnemyManager;
        tempVector3 = mTrans.position;
        canMove = false;
    }
    
    /// <summary>
    /// Only this overload turns on movement; the one-argument Init leaves the effect where it is.
    /// </summary>
    public void Init(Vector3 posStart, DataEnemy dataEnemy)
    {
        Init(posStart);
        this.dataEnemy = dataEnemy;
        canMove = true;
    }

    public override void UpdateFrame()
    {
        CheckAlive();
        if(canMove) Move();
    }

    void CheckAlive()
    {
        if (ps && !ps.IsAlive())
        {
            scenePlayController.listObjectController.Remove(this);
            gameObject.SetActive(false);
        }

        // Tests the tracked position, so an effect that does not move only leaves this way if it
        // spawned below -7.
        if (tempVector3.y < -7f)
        {
            scenePlayController.listObjectController.Remove(this);
            gameObject.SetActive(false);
        }
    }

    public virtual void Move()
    {
        // The per-frame drop is the table speed for dataEnemy.speedMove times both game speed
        // factors, so either factor at 0 stops it.
        tempVector3.y -= stepSpeedManager.speedMove[dataEnemy.speedMove] * scenePlayController.gameSpeed
                         * scenePlayController.gameSpeedWithFreezeDrone;
        transform.position = tempVector3;
    }
}
