/// <summary>
/// Three reasons for earning gems: ingame 0, mission 1, level_up 2.
/// </summary>
public enum ReasonEarnGem
{
    ingame,
    mission,
    level_up
}
