/*
 * Reads the finger (touch or mouse) for the car once per frame, from ScenePlayController.UpdatePlayer
 * right after the ship moves. While the finger is down the car shoots (isSelected). In SWIPE mode
 * direction.x is how far the finger has slid sideways, in world units, since it went down; in TOUCH
 * mode direction is the world point under the finger. Putting the finger down raises
 * OnSwipeStarted, the very first time also OnFirstTimeSwipe, and lifting it raises OnSwipeEnded,
 * both with the finger's world point.
 */
using System;
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    public Vector3 direction;
    public bool isSelected;

    public Action<Vector3> OnSwipeStarted;
    public Action<Vector3> OnSwipeEnded;
    public Action OnFirstTimeSwipe;

    private ScenePlayController scenePlayController;
    private bool isInit;
    private bool hasSwiped;
    private Vector3 v3ScreenTouchDown;
    private Vector3 v3WorldFinger;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        direction = Vector3.zero;
        isSelected = false;
        hasSwiped = false;
        isInit = true;
    }

    public void CheckUserInput()
    {
        if (!isInit)
        {
            return;
        }

        bool isDown = Input.GetMouseButtonDown(0);
        bool isHeld = Input.GetMouseButton(0);
        bool isUp = Input.GetMouseButtonUp(0);

        // A finger that was already down when the run (or a continue) began counts from here.
        if (isDown || (isHeld && !isSelected))
        {
            TouchDown(Input.mousePosition);
        }
        else if (isHeld)
        {
            TouchMove(Input.mousePosition);
        }

        // A tap may go down and up within one frame.
        if (isSelected && (isUp || (!isHeld && !isDown)))
        {
            TouchUp(Input.mousePosition);
        }
    }

    /// <summary>
    /// After a revive by video the finger is not on the screen: the car waits as after a release,
    /// so the game stays slowed and the job panel shows until the next touch.
    /// </summary>
    public void StartGameNotTouchDown()
    {
        isSelected = false;
        direction = Vector3.zero;
        if (OnSwipeEnded != null)
        {
            OnSwipeEnded(v3WorldFinger);
        }
    }

    private void TouchDown(Vector3 v3Screen)
    {
        isSelected = true;
        v3ScreenTouchDown = v3Screen;
        v3WorldFinger = ScreenToWorld(v3Screen);
        direction = GetDirection(v3Screen);

        if (!hasSwiped)
        {
            hasSwiped = true;
            if (OnFirstTimeSwipe != null)
            {
                OnFirstTimeSwipe();
            }
        }
        if (OnSwipeStarted != null)
        {
            OnSwipeStarted(v3WorldFinger);
        }
    }

    private void TouchMove(Vector3 v3Screen)
    {
        v3WorldFinger = ScreenToWorld(v3Screen);
        direction = GetDirection(v3Screen);
    }

    private void TouchUp(Vector3 v3Screen)
    {
        isSelected = false;
        v3WorldFinger = ScreenToWorld(v3Screen);
        // The car keeps its place: AbsVehicleController takes it as the new start of the next swipe.
        direction = Vector3.zero;
        if (OnSwipeEnded != null)
        {
            OnSwipeEnded(v3WorldFinger);
        }
    }

    private Vector3 GetDirection(Vector3 v3Screen)
    {
        switch (scenePlayController.typeControlShip)
        {
            case TypeControl.TOUCH:
                return ScreenToWorld(v3Screen);
            default:
                // Both points go through the camera as it is now, so the camera following the car
                // does not feed back into the swipe.
                Vector3 v3Delta = ScreenToWorld(v3Screen) - ScreenToWorld(v3ScreenTouchDown);
                v3Delta.y = 0f;
                v3Delta.z = 0f;
                return v3Delta;
        }
    }

    private Vector3 ScreenToWorld(Vector3 v3Screen)
    {
        Camera cam = scenePlayController.cameraFollow;
        v3Screen.z = scenePlayController.DistanceFromCamToBg();
        Vector3 v3World = cam.ScreenToWorldPoint(v3Screen);
        v3World.z = 0f;
        return v3World;
    }
}
