/*
 * A side drone of the Helios boss, made from the boss's drone prefab and tied to it by a
 * lightning bolt (posConnectMainBoss is the bolt's end). Init places it and sets up its wave with
 * the current pattern's bullets (number, fire rate, damage); it runs again on each pattern change.
 * Each frame the drone glides after its anchor on the boss (SetParentPos), and Shoot fires a
 * volley through its DroneBossWave.
 */
using UnityEngine;

public class DroneBoss : MonoBehaviour
{
    public GameObject posConnectMainBoss;
    public DroneBossWave bulletEnemyWaves;
    [Header("How fast the drone closes on its anchor")]
    public float speedFollow = 8f;

    [HideInInspector]
    public GameObject gameObj;

    private Transform mTrans;
    private Transform mTransParent;

    public void Init(ScenePlayController sceneController, Vector3 position, DataDroneBoss dataDroneBoss)
    {
        gameObj = gameObject;
        mTrans = transform;
        mTrans.position = position;
        // The drone's bullets are its own: their damage comes from dataDroneBoss, not an enemy.
        bulletEnemyWaves.Init(this, 0);
        bulletEnemyWaves.SetUpWayShoot(dataDroneBoss);
        gameObj.SetActive(true);
    }

    public void SetParentPos(Transform parentPos)
    {
        mTransParent = parentPos;
    }

    public void UpdateFrame()
    {
        if (mTransParent == null)
            return;
        mTrans.position = Vector3.Lerp(mTrans.position, mTransParent.position, speedFollow * Time.deltaTime);
    }

    public void Shoot()
    {
        if (!gameObj.activeInHierarchy)
            return;
        bulletEnemyWaves.Shoot();
    }
}
