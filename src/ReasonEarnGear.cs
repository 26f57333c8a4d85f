/// <summary>
/// Three reasons for earning gear: inapp 0, mission 1, level_up 2.
/// </summary>
public enum ReasonEarnGear
{
    inapp,
    mission,
    level_up
}
