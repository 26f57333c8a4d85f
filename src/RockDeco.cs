/*
 * Moves a pooled decoration straight down with the road, raising its sorting order over time and
 * deactivating it once it falls below the view. InitFisrt runs once to cache the renderer, Init
 * runs on each spawn, and UpdateFrame does nothing until Init has run.
 */
using UnityEngine;

public class RockDeco : AbsObjectController
{
    protected StepMoveEnemyManager stepMoveEnemyManager;
    protected SpriteRenderer mSpriteRender;

    protected Vector3 tempVector3;
    protected bool isInit;

    private float f_TempTimeCount;

    protected float zoneLimitedDown;
    private readonly int ORDER_LAYER_DEFAULT = 10;
    private readonly float TIME_CHANGE_ORDER_LAYER = 0.5f;

    public override void InitFisrt(int id, ObjectPoolManager poolManager)
    {
        base.InitFisrt(id, poolManager);
        mSpriteRender = gameObject.GetComponent<SpriteRenderer>();
    }

    public override void Init(Vector3 v3PosSpawn)
    {
        base.Init(v3PosSpawn);
        stepMoveEnemyManager = scenePlayController.stepMoveEnemyManager;
        // A world y one camera half-height plus 5 below zero; e.g. orthographic size 10 gives -15.
        zoneLimitedDown = -scenePlayController.cameraFollow.orthographicSize - 5;
        mSpriteRender.sortingOrder = ORDER_LAYER_DEFAULT;
        f_TempTimeCount = 0;
        isInit = true;

    }

    public override void UpdateFrame()
    {
        if (!isInit) return;
        Move();
        CheckOverZone();
        f_TempTimeCount += Time.deltaTime;
        // Sorting order rises by one each half second, so an object alive for two seconds ends
        // near order 14.
        if (f_TempTimeCount > TIME_CHANGE_ORDER_LAYER)
        {
            mSpriteRender.sortingOrder++;
            f_TempTimeCount = 0;
        }
    }

    public virtual void Move()
    {
        tempVector3 = mTrans.position;
        // The fall is a fixed step per frame from the enemy step manager, not scaled by frame
        // time.
        tempVector3.y -= stepMoveEnemyManager.stepRoadSpeed;
        mTrans.position = tempVector3;
    }

    protected virtual void CheckOverZone()
    {
        if (mTrans.position.y < zoneLimitedDown)
        {
            gameObject.SetActive(false);
        }
    }
}
