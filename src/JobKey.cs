/*
 * Job ids (IdJobBase) passed to EventGamePlayManager.UpdateJobData.
 */
public static class JobKey
{
    /// <summary>
    /// These are consts, so callers get the numbers built in and must be rebuilt after a change.
    /// </summary>
    public const int DESTROY_VEHICLE = 201;
    public const int DESTROY_ENEMY = 203;
    public const int DESTROY_ENEMY_WHEN_P1_BELOW_50_PERCENT_HIT_POINT = 206;
    public const int DESTROY_1_ENEMY_WHEN_1_DRONE = 207;
    public const int DESTROY_ENEMY_WHILE_2_DRONE_ATTACK = 208;
}
