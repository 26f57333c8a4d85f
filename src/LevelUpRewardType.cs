/// <summary>
/// Level-up reward kinds; NONE is 0, the default value.
/// </summary>
public enum LevelUpRewardType
{
    NONE,
    UNLOCK_CAR,
    UNLOCK_MISSION,
    UNLOCK_FEVER,
    UNLOCK_PIGGY
}
