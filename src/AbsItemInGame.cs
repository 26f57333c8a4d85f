/*
 * Base of the items dropped on the road (coins, gems, exp, boosts, mission items, fever). The pool
 * calls InitFisrt once and ItemController calls Init on each drop. Each frame the item rides down
 * with the road, or, while the ship's magnet reaches it, flies to the ship at speedItem[speedMagnet]
 * (StepMoveEnemyManager). The ship's trigger collects it through ItemVehicleController.AddItem, which
 * calls HandleItemCollection; disabling the item takes it off the scene's list and back to the pool.
 */
using UnityEngine;

public class AbsItemInGame : MonoBehaviour
{
    public int id;
    public float speedMagnet = 12f;

    protected ScenePlayController scenePlayController;
    protected Transform mTrans;
    protected ObjectPoolManager poolManager;
    protected StepMoveEnemyManager stepMoveEnemyManager;
    protected bool isInit;
    protected Vector3 tempVector3;
    protected float zoneLimitedDown;
    private bool canStore;

    /// <summary>
    /// canStore keeps a fresh instance, deactivated by InitFisrt, out of the pool it is about to be
    /// stored in by ObjectPoolManager.
    /// </summary>
    protected virtual void OnDisable()
    {
        if (!canStore)
            return;

        if (isInit)
        {
            scenePlayController.listItem.Remove(this);
            isInit = false;
        }
        poolManager.dicPoolItemInGame[id].Store(this);
    }

    public virtual void InitFisrt(int id, ObjectPoolManager poolManager)
    {
        this.id = id;
        this.poolManager = poolManager;
        mTrans = transform;
        gameObject.SetActive(false);
        canStore = true;
    }

    public virtual void Init(ScenePlayController scenePlayController, Vector3 posSpawn)
    {
        this.scenePlayController = scenePlayController;
        stepMoveEnemyManager = scenePlayController.stepMoveEnemyManager;
        stepMoveEnemyManager.AddKeySpeedItem(speedMagnet);
        zoneLimitedDown = -scenePlayController.cameraFollow.orthographicSize - 2f;
        mTrans.position = posSpawn;
        isInit = true;
    }

    public virtual void UpdateFrame()
    {
        if (!isInit)
            return;

        if (IsInMagnet())
        {
            MoveToShip();
        }
        else
        {
            Move();
        }
        CheckOverZone();
    }

    /// <summary>
    /// The bonus levels and the win pull every item (ship state isMagnetting); a magnet item pulls
    /// those within RADIUS_MAGNET_ITEM.
    /// </summary>
    protected virtual bool IsInMagnet()
    {
        AbsVehicleController ship = scenePlayController.shipController;
        if (ship.stateParameterShip.isDie)
        {
            return false;
        }
        float radius = 0f;
        if (ship.stateParameterShip.isMagnetting)
        {
            radius = ConfigInGame.RADIUS_MAGNET_ITEM_FULL_SCREEN;
        }
        else if (ship.itemVehicleController.isMagnetItem)
        {
            radius = ConfigInGame.RADIUS_MAGNET_ITEM;
        }
        return Vector2.Distance(mTrans.position, ship.mtrans.position) < radius;
    }

    public virtual void Move()
    {
        tempVector3 = mTrans.position;
        tempVector3.y -= stepMoveEnemyManager.stepRoadSpeed;
        mTrans.position = tempVector3;
    }

    public virtual void MoveToShip()
    {
        mTrans.position = Vector3.MoveTowards(mTrans.position, scenePlayController.shipController.mtrans.position,
            stepMoveEnemyManager.speedItem[speedMagnet]);
    }

    protected virtual void CheckOverZone()
    {
        if (mTrans.position.y < zoneLimitedDown)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The item's own show on pickup; the plain item has none, and what the pickup gives is applied
    /// by ItemVehicleController.
    /// </summary>
    public virtual void HandleItemCollection()
    {
    }
}
