/*
 * Accumulates how long the ship spends fully inside the middle band or across its left or right
 * boundary. On death these times are reported as job data. Init needs the controller's mtrans and
 * the scene's two lane markers.
 */
using UnityEngine;

public class DetectWhereLane : MonoBehaviour
{
    private Transform mTrans;
    private AbsVehicleController vehicleController;
    private float[] listPositionLane;
    private float widthVehicle;
    private float timeMidLane;
    private float timeRightLane;
    private float timeLeftLane;

    public void Init(AbsVehicleController vehicleController)
    {
        this.vehicleController = vehicleController;
        mTrans = vehicleController.mtrans;
        // Half of the collider width, so the tests below compare the ship's edges rather than its
        // centre.
        widthVehicle = GetComponent<BoxCollider2D>().bounds.size.x / 2f;

        listPositionLane = new float[2];
        listPositionLane[0] = vehicleController.scenePlayController.listDetectLaneRoad[0].position.x;
        listPositionLane[1] = vehicleController.scenePlayController.listDetectLaneRoad[1].position.x;
    }

    public void Detect()
    {
        // Fully between the markers counts as middle; otherwise the left check is tried first.
        // Example: markers -1 and 1 with half width 0.5: x=0 counts as middle, and x=0.6 counts as
        // right because 1.1 > 1.
        if (mTrans.position.x - widthVehicle > listPositionLane[0]
        && mTrans.position.x + widthVehicle < listPositionLane[1])
        {
            timeMidLane += Time.deltaTime;
            return;
        }

        if (mTrans.position.x - widthVehicle < listPositionLane[0])
        {
            timeLeftLane += Time.deltaTime;
        }
        else if (mTrans.position.x + widthVehicle > listPositionLane[1])
        {
            timeRightLane += Time.deltaTime;
        }
    }

    public void UpdateDataJob()
    {
        // Seconds are truncated to whole numbers, then all three timers reset for the next life.
        vehicleController.scenePlayController.evenGamePlayManager.UpdateJobDataWithQuantity(215, (int)timeLeftLane);
        vehicleController.scenePlayController.evenGamePlayManager.UpdateJobDataWithQuantity(221, (int)timeRightLane);
        vehicleController.scenePlayController.evenGamePlayManager.UpdateJobDataWithQuantity(209, (int)timeMidLane);

        timeMidLane = 0;
        timeRightLane = 0;
        timeLeftLane = 0;
    }
}
