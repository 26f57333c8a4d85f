/*
 * Enemy that follows a path while spinning. It swaps in the path-following state controller,
 * rotates its transform at speedRotate degrees per second on top of the base update, and uses a
 * water explosion and a different sound when it dies.
 */
using UnityEngine;
using DG.Tweening;

public class AbsPlanesController : AbsEnemyController
{
    /// <summary>
    /// Degrees per second, applied every UpdateState; a negative value spins the other way.
    /// </summary>
    public float speedRotate;

    public override void InitConstant()
    {
        stateController = mGameObj.AddComponent<StateEnemyPlanesController>();
        stateController.enemyController = this;
        stateController.InitFisrt();
    }
    public override void UpdateState()
    {
        // The base call is gated by isInit, but the spin below runs on every call.
        base.UpdateState();
        mTrans.Rotate(Vector3.forward * Time.deltaTime * speedRotate);
    }
    public override void ExplodeEnemy(Vector3 v3Position)
    {
        GameObject gbParticleEnemy = sceneController.poolManager.SpawnGameObj((int)PoolingGameObject.PARTICLE_ENEMY_WATER);
        sceneController.listObjectController.Add(gbParticleEnemy.GetComponent<AbsObjectController>());
        gbParticleEnemy.GetComponent<PS_Enemy>().Init(v3Position, dataEnemy);
        gbParticleEnemy.SetActive(true);
        AudioAssistant.Shot("UI_Box_Break");
    }
}
