/*
 * Places four collider zones just outside the camera's visible area: above, below, left and right.
 * It works for both orthographic and perspective modes. It runs once at Start and again on every
 * ChangeCameraSize event, so the zones follow the camera's zoom frames.
 */
using DG.Tweening;
using UnityEngine;

public class ChangeSizeZoneBoxColliderWeapon : MonoBehaviour
{
    [SerializeField]
    Transform tranZoneUp;
    [SerializeField]
    Transform tranZoneDown;
    [SerializeField]
    Transform tranZoneLeft;
    [SerializeField]
    Transform tranZoneRight;
    [SerializeField]
    Transform bg;
    [SerializeField]
    Camera cam;

    /// <summary>
    /// Assumed distance from the camera to the background plane, used to turn the field of view
    /// into a visible height.
    /// </summary>
    private float distanceFromBgToCam;
    private Vector3 cachePosisionSizeZone = Vector3.zero;
    /// <summary>
    /// Gap of 0.2 units added so each zone sits clear of the screen edge.
    /// </summary>
    const float offsize = 2 / 10f;

    private void Start()
    {
        cam.GetComponent<CameraController>().ChangeCameraSize += ChangeZoneWeapon;
        // The distance must be set before the first ChangeZoneWeapon call, or the perspective
        // branch would use 0.
        distanceFromBgToCam = 12f;
        ChangeZoneWeapon();
    }

    public virtual void ChangeZoneWeapon()
    {
        if(cam.orthographic)
        {
            float sizeCamOrthoWidth = cam.orthographicSize * cam.aspect;
            cachePosisionSizeZone.x = 0;
            // The centre is placed at half-height + half the collider height + 0.2. Example: size
            // 5 and collider height 1 give y = 5.7, and the bottom zone is mirrored to −5.7.
            cachePosisionSizeZone.y = cam.orthographicSize + tranZoneUp.GetComponent<BoxCollider2D>().size.y * 0.5f + offsize;
            tranZoneUp.position = cachePosisionSizeZone;

            cachePosisionSizeZone.x = 0;
            cachePosisionSizeZone.y = -cachePosisionSizeZone.y;
            tranZoneDown.position = cachePosisionSizeZone;

            cachePosisionSizeZone.x = sizeCamOrthoWidth + tranZoneRight.GetComponent<BoxCollider2D>().size.x * 0.5f + offsize;
            cachePosisionSizeZone.y = 0;
            tranZoneRight.position = cachePosisionSizeZone;

            cachePosisionSizeZone.x = -cachePosisionSizeZone.x;
            cachePosisionSizeZone.y = 0;
            tranZoneLeft.position = cachePosisionSizeZone;
        }
        else
        {
            // Half the visible height at the background distance; for example, 12 × tan(30°) ≈
            // 6.93 for a 60° field of view.
            float heightSpaceCam = distanceFromBgToCam * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float widthSpaceCam = heightSpaceCam * cam.aspect;
            tranZoneLeft.position = new Vector3(-(widthSpaceCam + tranZoneLeft.GetComponent<BoxCollider2D>().size.x * 0.5f + offsize), 0, 0);
            cachePosisionSizeZone.x = 0;
            cachePosisionSizeZone.y = heightSpaceCam + tranZoneUp.GetComponent<BoxCollider2D>().size.y * 0.5f + offsize;
            tranZoneUp.position = cachePosisionSizeZone;

            cachePosisionSizeZone.x = 0;
            cachePosisionSizeZone.y = -cachePosisionSizeZone.y;
            tranZoneDown.position = cachePosisionSizeZone;

            cachePosisionSizeZone.x = widthSpaceCam + tranZoneRight.GetComponent<BoxCollider2D>().size.x * 0.5f + offsize;
            cachePosisionSizeZone.y = 0;
            tranZoneRight.position = cachePosisionSizeZone;

            cachePosisionSizeZone.x = -cachePosisionSizeZone.x;
            cachePosisionSizeZone.y = 0;
            tranZoneLeft.position = cachePosisionSizeZone;
        }
    }
}
