/*
 * Maps an x position to a lane index by comparing it with the x positions of mTranLands, which are
 * cached in Init. Marker transforms that move after Init are not seen.
 */
using UnityEngine;

public class DetechWhereCol : MonoBehaviour
{
    public Transform[] mTranLands;
    private float[] cachePosX;
    public ScenePlayController scenePlayController;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        cachePosX = new float[mTranLands.Length];
        for (int i = 0; i < mTranLands.Length; i++)
        {
            cachePosX[i] = mTranLands[i].position.x;
        }
    }

    /// <summary>
    /// Entries before the last two match when x lies strictly between neighbours; in the last two,
    /// the later marker x passes wins. The default is 0. Example: markers -2, 0, 2 give index 1 for
    /// x=1, 2 for x=3 and 0 for x=0.
    /// </summary>
    public int DetectWhereLane(float x)
    {
        int index = 0;
        for (int i = 0; i < cachePosX.Length; i++)
        {
            if (i < cachePosX.Length - 2)
            {
                if (x > cachePosX[i] && x < cachePosX[i + 1])
                {
                    index = i;
                    break;
                }
            }
            else
            {
                if (x > cachePosX[i])
                {
                    index = i;
                }
            }
        }
        return index;
    }
}
