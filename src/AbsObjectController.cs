/*
 * Base of the pooled run objects kept in ScenePlayController.listObjectController (explosions,
 * score pop-ups, warnings, rocks, FX) and of the bonus controllers. InitFisrt runs once, when the
 * pool creates the instance, and keeps its pool id. Init runs on each spawn, takes the running scene
 * and puts the object at posStart. UpdateFrame is the per-frame hook that the scene calls. When the
 * object is disabled it leaves the scene's list and goes back to its pool in dicPoolGameObj.
 */
using UnityEngine;

public class AbsObjectController : MonoBehaviour
{
    public int id;
    public Transform mTrans;
    public ScenePlayController scenePlayController;
    protected ObjectPoolManager poolManage;

    /// <summary>
    /// Set by the first Init, so an instance disabled before it was ever spawned is not stored.
    /// </summary>
    protected bool isSpawned;

    protected virtual void OnDisable()
    {
        if (!isSpawned)
            return;

        if (scenePlayController != null)
        {
            scenePlayController.listObjectController.Remove(this);
        }
        poolManage.dicPoolGameObj[id].Store(gameObject);
    }

    public virtual void InitFisrt(int id, ObjectPoolManager poolManage)
    {
        this.id = id;
        this.poolManage = poolManage;
        mTrans = transform;
    }

    public virtual void Init(Vector3 posStart)
    {
        scenePlayController = ScenePlayController.instance;
        if (mTrans == null)
        {
            mTrans = transform;
        }
        mTrans.position = posStart;
        isSpawned = true;
    }

    public virtual void UpdateFrame()
    {
    }
}
