/*
 * Decoration that flies up the screen instead of scrolling down. Init registers its own speed key
 * with the step manager before the first Move reads speedMove with that key, plays its sound, and
 * the bird deactivates once it is above the camera.
 */
using UnityEngine;

public class Bird : AbsDecorateController
{
    private float speed;

    public override void Init(ScenePlayController scenePlayController, Vector3 v3PosSpawn)
    {
        sceneController = scenePlayController;
        stepMoveEnemyManager = sceneController.stepMoveEnemyManager;
        zoneLimitedDown = sceneController.cameraFollow.orthographicSize + 5f;
        speed = 10f;
        InitSound();
        InitPosition(v3PosSpawn);
        sceneController.stepMoveEnemyManager.AddKeySpeedMove(speed);
        isInit = true;
    }

    public override void InitSound()
    {
        AudioAssistant.Shot("Sound_Deco_Bird");
    }

    public override void InitPosition(Vector3 v3PosSpawn)
    {
        // Each flight takes a random x between -3 and 3.
        tempVector3.x = UnityEngine.Random.Range(-3f, 3f);
        tempVector3.y = -v3PosSpawn.y;


        mTrans.position = tempVector3;
    }

    public override void Move()
    {
        tempVector3.y += stepMoveEnemyManager.speedMove[speed];
        mTrans.position = tempVector3;
    }

    protected override void CheckOverZone()
    {
        // Here zoneLimitedDown is positive, five units beyond orthographicSize, so the bird leaves
        // through the top.
        if (mTrans.position.y > zoneLimitedDown)
        {
            gameObject.SetActive(false);
        }
    }
}
