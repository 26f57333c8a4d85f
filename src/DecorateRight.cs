/*
 * Applies the base's outward offsizeX shift and places the transform at the shifted point
 * immediately.
 */
using UnityEngine;

public class DecorateRight : AbsDecorateController
{
    public override void InitPosition(Vector3 v3PosSpawn)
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
        mTrans.position = tempVector3;
    }
}
