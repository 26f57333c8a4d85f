/*
 * Drives the camera for play and for bonus levels. It follows the ship on x, scaled down by
 * ratioMoveCamAndVehicle. When a bonus level starts it switches to perspective and zooms out; when
 * it ends it zooms in and later returns to orthographic. Zooms and moves are coroutines that
 * interpolate linearly over a duration, and each zoom frame raises ChangeCameraSize so listeners
 * can refit to the new view. Init must run first, because it caches the transform, sizes the
 * camera and subscribes to the bonus events.
 */
using System;
using System.Collections;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private Transform mTrans;
    public ScenePlayController sceneController;
    private Transform mTransTarget;

    private Vector3 tempPosCam;

    /// <summary>
    /// Set only while an orthographic zoom runs; MoveCamera checks it so that following does not
    /// fight the zoom.
    /// </summary>
    private bool isZoomCam;
    public float sizeCamZoomIn;
    public float sizeCamZoomOut;
    [SerializeField]
    private Camera cam;

    [SerializeField]
    private float sizeCamZoomInPer;
    [SerializeField]
    private float sizeCamZoomOutPer;
    [SerializeField]
    private float ratioMoveCamAndVehicle;
    [SerializeField]
    private Transform zoneCam;
    /// <summary>
    /// Distance from the camera to the background; it is used to turn a half-width into a field of
    /// view.
    /// </summary>
    private float distanceFromCamToBg = 12.1f;

    public event Action ChangeCameraSize;

    public void Init(ScenePlayController sceneController)
    {
        mTrans = gameObject.transform;
        tempPosCam = mTrans.position;
        this.sceneController = sceneController;
        InitSizeCamStart();
        ListerObserver();
    }

    public virtual void ListerObserver()
    {
        sceneController.evenGamePlayManager.OnStartBonusLevel += (idBonus) => {
            cam.orthographic = false;
            // The camera is already perspective here, so ZoomOut animates fieldOfView toward
            // sizeCamZoomOutPer.
            ZoomOut(DataController.instance.dataFever.timeChangeState);
        };
        sceneController.evenGamePlayManager.OnEndBonusLevel += (idBonus) => {
            // This timer fires one second after the zoom-in should have ended, then restores
            // orthographic mode at sizeCamZoomIn.
            CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState + 1f, () => {
                cam.orthographic = true;
                cam.orthographicSize = sizeCamZoomIn;
            });
            // The camera is still perspective at this point, so this zoom-in animates the field of
            // view, not the orthographic size.
            ZoomIn(DataController.instance.dataFever.timeChangeState);
        };
    }

    public virtual void InitSizeCamStart()
    {
        // On narrow screens both zoom-in sizes are computed from zoneCam so that its x stays at
        // the screen edge; on other screens the serialized values are kept.
        if(cam.aspect < 0.6)
        {
            sizeCamZoomIn = zoneCam.position.x/ cam.aspect;
            // atan gives the half-angle in radians, and dividing by PI/360 turns it into the full
            // angle in degrees. Example: x = 3, aspect 0.5 gives 3 / 6.05 ≈ 0.496, atan ≈ 0.460
            // rad, about 52.7°. The orthographic size above is 3 / 0.5 = 6.
            sizeCamZoomInPer = Mathf.Atan(zoneCam.position.x / (distanceFromCamToBg* cam.aspect)) / (Mathf.PI / 360);
        }
        cam.fieldOfView = sizeCamZoomInPer;
        // The start sets fieldOfView to the zoom-in value but orthographicSize to the zoom-out
        // value.
        cam.orthographicSize = sizeCamZoomOut;
    }

    public void ZoomIn(float duration = 1)
    {
        if(cam.orthographic)
        {
            StartCoroutine(ZoomCameraOrtho(sizeCamZoomIn, duration));
        }
        else
        {
            StartCoroutine(ZoomCameraPerspective(sizeCamZoomInPer, duration));
        }
        // The ship transform is looked up once and then cached for later zooms and MoveCamera.
        if (mTransTarget == null)
            mTransTarget = sceneController.shipController.transform;
        StartCoroutine(ChangePositionCamDyamic(mTransTarget, duration));
    }

    public void ZoomOut(float duration = 1)
    {
        if (cam.orthographic)
            StartCoroutine(ZoomCameraOrtho(sizeCamZoomOut, duration, false));
        else
            StartCoroutine(ZoomCameraPerspective(sizeCamZoomOutPer, duration, false));
        // A zoom-out recentres the camera at x = 0 rather than following the ship.
        StartCoroutine(ChangePositionCamStatic(0, duration));
    }

    IEnumerator ZoomCameraOrtho(float sizeCameraTarget, float duration , bool isZoomIn = true)
    {
        isZoomCam = true;
        float sizeCameraStart = cam.orthographicSize;
        float timeStart = Time.time;
        // Both branches compute the same linear blend. Example: start 10, target 6, duration 1, at
        // 0.25 s gives 10 − 0.25 × 4 = 9. The loop writes nothing after the duration has passed,
        // so the size keeps the value from its last frame.
        while (Time.time - timeStart < duration)
        {
            if (ChangeCameraSize != null) ChangeCameraSize();
            if (isZoomIn)
            {
                cam.orthographicSize = sizeCameraStart - ((Time.time - timeStart) / duration) * (sizeCameraStart - sizeCameraTarget);
            }
            else
            {
                cam.orthographicSize = sizeCameraStart + ((Time.time - timeStart) / duration) * (sizeCameraTarget - sizeCameraStart);
            }
            yield return null;
        }
        isZoomCam = false;
    }

    IEnumerator ZoomCameraPerspective(float sizeCameraTarget, float duration, bool isZoomIn = true)
    {
        float sizeCameraStart = cam.fieldOfView;
        float timeStart = Time.time;
        while (Time.time - timeStart < duration)
        {
            if (ChangeCameraSize != null) ChangeCameraSize();
            if (isZoomIn)
            {
                cam.fieldOfView = sizeCameraStart - ((Time.time - timeStart) / duration) * (sizeCameraStart - sizeCameraTarget);
            }
            else
            {
                cam.fieldOfView = sizeCameraStart + ((Time.time - timeStart) / duration) * (sizeCameraTarget - sizeCameraStart);
            }
            yield return null;
        }
    }

    IEnumerator ChangePositionCamStatic(float xTarget, float duration)
    {

        float xStart = mTrans.position.x;
        Vector3 tempPosition = mTrans.position;
        // The branch only picks the sign form; both give start + t × (target − start).
        bool isMoveRight = xTarget > xStart ? true : false;
        float timeStart = Time.time;
        while (Time.time - timeStart < duration)
        {
            if (isMoveRight)
            {
                tempPosition.x = xStart + ((Time.time - timeStart) / duration) * (xTarget - xStart);
            }
            else
            {
                tempPosition.x = xStart - ((Time.time - timeStart) / duration) * (xStart - xTarget);
            }
            mTrans.position = tempPosition;
            yield return null;
        }
        
    }

    IEnumerator ChangePositionCamDyamic(Transform tranTarget, float duration)
    {
        float xStart = mTrans.position.x;
        // The first frame aims at the ship's raw x; later frames aim at the ship's x divided by
        // ratioMoveCamAndVehicle, read fresh each frame.
        float xTarget = tranTarget.position.x;
        Vector3 tempPosition = mTrans.position;
        float timeStart = Time.time;
        while (Time.time - timeStart < duration)
        {
            if( xTarget  >xStart)
            {
                tempPosition.x = xStart + ((Time.time - timeStart) / duration) * (xTarget -   xStart);
            }
            else
            {
                tempPosition.x = xStart - ((Time.time - timeStart) / duration) * (xStart - xTarget);
            }
            mTrans.position = tempPosition;
            xTarget = tranTarget.position.x / ratioMoveCamAndVehicle;
            yield return null;
        }
    }

    public void MoveCamera()
    {
        // Orthographic zooms block following; perspective zooms leave isZoomCam false, so
        // following keeps running during them.
        if (isZoomCam) return;
       if (mTransTarget == null)
            mTransTarget = sceneController.shipController.transform;
        // Example: ship x = 4 with ratio 2 puts the camera at x = 2; y and z keep the values
        // cached in Init.
        tempPosCam.x = mTransTarget.position.x / ratioMoveCamAndVehicle;
        mTrans.position = tempPosCam;
    }
}
