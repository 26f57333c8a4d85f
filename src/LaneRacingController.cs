/*
 * Caches the enemy lane spawn points as 2D positions at Init, so later moves of those transforms
 * are not seen. Lanes index this array in enum order.
 */
using UnityEngine;

public class LaneRacingController : MonoBehaviour
{
    [SerializeField]
    private Transform[] tranPositionSpawnEnemy;

    private Vector2[] tempPosSpawn;

    public ScenePlayController scenePlayController;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        tempPosSpawn = new Vector2[tranPositionSpawnEnemy.Length];
        for (int i = 0; i < tranPositionSpawnEnemy.Length; i++)
        {
            tempPosSpawn[i] = tranPositionSpawnEnemy[i].position;
        }
    }

    public Vector2 GetPosLane(int lane)
    {
        return tempPosSpawn[lane];
    }

    public Vector2 GetPosLane(Lane lane)
    {
        return tempPosSpawn[(int)lane];
    }

    public float GetWidthLane()
    {
        float gapX = GetPosLane(Lane.LANE_1).x - GetPosLane(Lane.LANE_2).x;
        // This is the absolute x gap between the first two lanes, so x values of 1.2 and -0.4 give
        // 1.6.
        return (gapX > 0f) ? gapX : -gapX;
    }

    public float GetYSpawnEnemy()
    {
        // The first point's y is returned for every lane.
        return tempPosSpawn[0].y;
    }
}
