/*
 * Base for pooled roadside decorations that scroll down with the road. InitFisrt runs once per
 * pooled instance and caches references. Init runs on each spawn, places the object and arms it.
 * Each UpdateFrame call then moves it by the road step until it falls below the camera, where it
 * deactivates; OnDisable then returns it to its pool and removes it from the scene's list.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class AbsDecorateController : MonoBehaviour
{
    public int id { get; set; }
    public GameObject mGameObj { get; set; }
    public Transform mTrans { get; set; }
    public ScenePlayController sceneController { get; set; }
    protected bool isInit = false;
    public EDGE_SPAWN edgeSpawn;
    public float offsizeX;
    protected ObjectPoolManager poolManager;
    protected StepMoveEnemyManager stepMoveEnemyManager;
    protected Vector3 tempVector3;
    protected float zoneLimitedDown;

    /// <summary>
    /// isInit stops an object from being pooled if it is disabled before its first Init.
    /// </summary>
    protected virtual void OnDisable()
    {
        if (!isInit)
            return;

        poolManager.dicDecorate[id].Store(this);
        sceneController.listDecorate.Remove(this);
    }

    public virtual void InitFisrt(int id, ObjectPoolManager poolManager)
    {
        this.id = id;
        this.poolManager = poolManager;
        mGameObj = gameObject;
        mTrans = transform;
    }

    public virtual void Init(ScenePlayController scenePlayController, Vector3 v3PosSpawn)
    {
        sceneController = scenePlayController;
        stepMoveEnemyManager = sceneController.stepMoveEnemyManager;
        // Five units beyond -orthographicSize, so the object is fully off screen before it is
        // recycled.
        zoneLimitedDown = -sceneController.cameraFollow.orthographicSize - 5f;
        InitPosition(v3PosSpawn);
        InitSound();
        isInit = true;
    }

    public virtual void InitSound()
    {
    }

    /// <summary>
    /// Pushes the point outward by offsizeX: x = -2 with offsizeX 1 gives -3, x = 2 gives 3, and x
    /// = 0 counts as the right side. The transform starts at the raw spawn point and takes the
    /// offset point from the first Move.
    /// </summary>
    public virtual void InitPosition(Vector3 v3PosSpawn)
    {
        tempVector3 = v3PosSpawn;


        if (v3PosSpawn.x < 0f)
        {
            tempVector3.x -= offsizeX;
        }
        else
        {
            tempVector3.x += offsizeX;
        }
        mTrans.position = v3PosSpawn;
    }

    public virtual void UpdateFrame()
    {
        if (!isInit)
            return;
        Move();
        CheckOverZone();
    }

    public virtual void Move()
    {
        // A fixed step per call from the shared road speed, not scaled by frame time.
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
