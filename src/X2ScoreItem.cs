using UnityEngine;

public class X2ScoreItem : AbsItemInGame {
    public override void HandleItemCollection() {
        Notify();
    }

    public virtual void Notify() {
       var obj = scenePlayController.poolManager.SpawnGameObj(PoolId.ITEM_X2);
       scenePlayController.listObjectController.Add( obj.GetComponent<AbsObjectController>());
       obj.GetComponent<AbsObjectController>().Init(mTrans.position);

       obj.SetActive(true);
    }
}
