/*
 * Decoration placed at a random x between -1.5 and 1.5, ignoring the spawn x and offsizeX.
 */
using UnityEngine;

public class DecorandomCenter : AbsDecorateController
{
    public override void InitPosition(Vector3 v3PosSpawn)
    {
        tempVector3 = v3PosSpawn;
        tempVector3.x = UnityEngine.Random.Range(-1.5f, 1.5f);

        mTrans.position = tempVector3;
    }
}
