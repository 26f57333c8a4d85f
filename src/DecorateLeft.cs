/*
 * Uses the same outward offset as the base, but moves the transform to the offset point at once
 * rather than on the first Move.
 */
using UnityEngine;

public class DecorateLeft : AbsDecorateController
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
