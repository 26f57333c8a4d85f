/*
 * Extends the base job update by reporting 200 through the scene's UpdateJobData event.
 */
using UnityEngine;
using DG.Tweening;

public class BossJunkyJeep : AbsBossController
{
    public override void UpdateJob()
    {
        base.UpdateJob();
        sceneController.evenGamePlayManager.UpdateJobData.Invoke(200);
    }
}
