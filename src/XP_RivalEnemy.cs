/*
 * The car of a rival beaten in an earlier run, sent again when the score passes it
 * (RivalSpawner.SpawnXP_RIVAL). Destroying it on screen counts it among the rivals passed this
 * run, which the results screen shows and pays exp for.
 */
using UnityEngine;

public class XP_RivalEnemy : AbsEnemyController
{
    [HideInInspector]
    public RivalData rivalData;

    public override void UpdateJob()
    {
        base.UpdateJob();
        if (rivalData == null)
            return;
        RivalSpawner.Instance.PastRival(rivalData);
    }

    /// <summary>
    /// The rival leaves with the car, so a car reused from the pool without one counts for none.
    /// </summary>
    public override void DisactiveEnemy()
    {
        base.DisactiveEnemy();
        rivalData = null;
    }
}
