/*
 * Path move of a fever plane: from where it spawns, the plane flies along enemyController.lineMove,
 * a Spline whose child transforms are its control points in order, on a Catmull-Rom curve through
 * them. Its speed is the speedMove step (StepMoveEnemyManager) grown with the game speed and slowed
 * by the freeze drone. At the last point it marks isFinishMoveToPath and leaves.
 */
using System.Collections.Generic;
using UnityEngine;
public class MoveToPathState : AbsEnemyState
{
    private ScenePlayController sceneController;
    private StepMoveEnemyManager stepMoveEnemyManager;
    private List<Vector3> listPoint = new List<Vector3>();
    private int indexSegment;
    /// <summary>
    /// Progress 0-1 along the current segment.
    /// </summary>
    private float tSegment;

    public override void StartState()
    {
        base.StartState();
        sceneController = enemyController.sceneController;
        stepMoveEnemyManager = sceneController.stepMoveEnemyManager;
        listPoint.Clear();
        listPoint.Add(enemyController.mTrans.position);
        if (enemyController.lineMove != null)
        {
            Transform transLine = enemyController.lineMove.transform;
            for (int i = 0; i < transLine.childCount; i++)
            {
                listPoint.Add(transLine.GetChild(i).position);
            }
        }
        indexSegment = 0;
        tSegment = 0;
    }

    public override void UpdateState()
    {
        if (!isStartState)
            return;
        if (indexSegment >= listPoint.Count - 1)
        {
            FinishPath();
            return;
        }
        DataEnemy dataEnemy = enemyController.dataEnemy;
        float step = stepMoveEnemyManager.speedMove[dataEnemy.speedMove]
                     * stepMoveEnemyManager.speedGrow[dataEnemy.speedMoveGrowFollowGameSpeed]
                     * sceneController.gameSpeedWithFreezeDrone;
        // The chord length stands in for the curve length, so the speed stays about even.
        float lengthSegment = Vector3.Distance(listPoint[indexSegment], listPoint[indexSegment + 1]);
        tSegment = lengthSegment > 0 ? tSegment + step / lengthSegment : 1f;
        while (tSegment >= 1f && indexSegment < listPoint.Count - 1)
        {
            tSegment -= 1f;
            indexSegment++;
        }
        if (indexSegment >= listPoint.Count - 1)
        {
            enemyController.mTrans.position = listPoint[listPoint.Count - 1];
            FinishPath();
            return;
        }
        enemyController.mTrans.position = GetPointOnCurve(indexSegment, tSegment);
    }

    private Vector3 GetPointOnCurve(int index, float t)
    {
        Vector3 p0 = listPoint[index > 0 ? index - 1 : index];
        Vector3 p1 = listPoint[index];
        Vector3 p2 = listPoint[index + 1];
        Vector3 p3 = listPoint[index + 2 < listPoint.Count ? index + 2 : index + 1];
        float t2 = t * t;
        float t3 = t2 * t;
        return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }

    private void FinishPath()
    {
        enemyController.stateParameter.isFinishMoveToPath = true;
        enemyController.DisactiveEnemy();
    }
}
