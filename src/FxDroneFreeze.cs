/*
 * The frost over the screen while a freeze drone lives (pool object InGameGameObjEnum.fx_drone_freeze).
 * FreezeDroneController spawns it with Init(Vector3.zero), adds it to listObjectController and hides
 * it when the drone dies, which sends it back to its pool. posStart is its place relative to the
 * camera: each frame it stays there as the camera follows the ship, and its sprite fades in over
 * TIME_FADE_IN seconds.
 */
using UnityEngine;

public class FxDroneFreeze : AbsObjectController
{
    public const float TIME_FADE_IN = 0.5f;

    protected SpriteRenderer mSpriteRender;

    private Transform transCamera;

    private Vector3 offsetFromCamera;

    private Vector3 tempVector3;

    private Color tempColor;

    private float f_TempTimeCount;

    public override void InitFisrt(int id, ObjectPoolManager poolManage)
    {
        base.InitFisrt(id, poolManage);
        mSpriteRender = base.gameObject.GetComponent<SpriteRenderer>();
    }

    public override void Init(Vector3 posStart)
    {
        base.Init(posStart);
        transCamera = scenePlayController.cameraFollow.transform;
        offsetFromCamera = posStart;
        f_TempTimeCount = 0f;
        SetAlpha(0f);
        FollowCamera();
    }

    public override void UpdateFrame()
    {
        if (!isSpawned)
            return;
        f_TempTimeCount += Time.deltaTime;
        SetAlpha(Mathf.Clamp01(f_TempTimeCount / TIME_FADE_IN));
        FollowCamera();
    }

    private void FollowCamera()
    {
        tempVector3 = mTrans.position;
        tempVector3.x = transCamera.position.x + offsetFromCamera.x;
        tempVector3.y = transCamera.position.y + offsetFromCamera.y;
        mTrans.position = tempVector3;
    }

    private void SetAlpha(float alpha)
    {
        if (mSpriteRender == null)
            return;
        tempColor = mSpriteRender.color;
        tempColor.a = alpha;
        mSpriteRender.color = tempColor;
    }
}
