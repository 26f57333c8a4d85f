/*
 * The car of a leaderboard rival the player's score has passed (RivalSpawner.Spawn(rivalData)).
 * Destroying it on screen beats that rival: it is marked played, so it is no longer a target, and
 * joins the rivals passed this run, which the results screen shows and pays exp for.
 */
using UnityEngine;

public class RivalEnemy : AbsEnemyController
{
    [HideInInspector]
    public RivalData rivalData;

    public override void UpdateJob()
    {
        base.UpdateJob();
        if (rivalData == null)
            return;
        rivalData.played = true;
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
