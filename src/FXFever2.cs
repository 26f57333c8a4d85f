/*
 * A pooled effect that scrolls down with the road by stepRoadSpeed each frame and deactivates
 * itself once it is well below the camera view.
 */
using UnityEngine;

public class FXFever2 : AbsObjectController
{
    protected StepMoveEnemyManager stepMoveEnemyManager;

    protected SpriteRenderer mSpriteRender;

    protected Vector3 tempVector3;

    protected bool isInit;

    private float f_TempTimeCount;

    protected float zoneLimitedDown;

    public override void InitFisrt(int id, ObjectPoolManager poolManager)
    {
        base.InitFisrt(id, poolManager);
        // The sprite renderer is fetched once, when the pool creates the object, and not on each
        // reuse.
        mSpriteRender = base.gameObject.GetComponent<SpriteRenderer>();
    }

    public override void Init(Vector3 v3PosSpawn)
    {
        base.Init(v3PosSpawn);
        stepMoveEnemyManager = scenePlayController.stepMoveEnemyManager;
        // With orthographicSize 5 the limit is y = -15, ten units under the bottom edge.
        zoneLimitedDown = -scenePlayController.cameraFollow.orthographicSize - 10f;
        isInit = true;
    }

    public override void UpdateFrame()
    {
        // Before Init the object stays still, because Init supplies the speed manager.
        if (isInit)
        {
            Move();
            CheckOverZone();
            f_TempTimeCount += UnityEngine.Time.deltaTime;
        }
    }

    public virtual void Move()
    {
        tempVector3 = mTrans.position;
        tempVector3.y -= stepMoveEnemyManager.stepRoadSpeed;
        mTrans.position = tempVector3;
    }

    protected virtual void CheckOverZone()
    {
        if (mTrans.position.y < zoneLimitedDown)
        {
            base.gameObject.SetActive(false);
        }
    }
}
