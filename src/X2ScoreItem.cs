/*
 * On collection, spawns the pooled x2 score effect, registers it in the scene's object list,
 * places it at this item, and only then activates it.
 */
using UnityEngine;

public class X2ScoreItem : AbsItemInGame {
    public override void HandleItemCollection() {
        Notify();
    }

    public virtual void Notify() {
       var fxX2Score = scenePlayController.poolManager.SpawnGameObj(PoolId.ITEM_X2);
       scenePlayController.listObjectController.Add( fxX2Score.GetComponent<AbsObjectController>());
       fxX2Score.GetComponent<AbsObjectController>().Init(mTrans.position);

       fxX2Score.SetActive(true);
    }
}
