/*
 * Pooled object that hands itself back to its pool whenever it is disabled; InitConstant must run
 * first, since OnDisable reads poolManager and id.
 */
using UnityEngine;

public class ObjInGame : MonoBehaviour {

    [SerializeField]public int id;
    [SerializeField]public GameObject mObj;
    [SerializeField]public Transform mTrans;

    ObjectPoolManager poolManager;
    public void InitConstant(int id,ObjectPoolManager pool)
    {
        this.id = id;
        mObj = gameObject;
        mTrans = gameObject.transform;
        poolManager = pool;
    }
    void OnDisable()
    {
        poolManager.dicPoolGameObj[id].Store(gameObject);
    }
}
