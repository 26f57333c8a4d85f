/*
 * Decoration with a random tilt about z: three equally likely cases give no tilt, -10 to -5
 * degrees, or 5 to 10 degrees.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class Bridge :AbsDecorateController
{
    public override void InitPosition(Vector3 v3PosSpawn)
    {
        base.InitPosition(v3PosSpawn);
        var randomRotate = UnityEngine.Random.Range(0, 3);
        Vector3 rotate = Vector3.zero;
        switch (randomRotate)
        {
            case 0:
                rotate.z = 0;
                break;
            case 1:
                rotate.z = UnityEngine.Random.Range(-10f, -5f);
                break;
            case 2:
                rotate.z = UnityEngine.Random.Range(5f, 10f);
                break;
        }
        
        // Rotate is relative, so resetting first keeps tilts from adding up across pooled reuses.
        transform.rotation = Quaternion.identity;
        mTrans.Rotate(rotate);
    }
}
