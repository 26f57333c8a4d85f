/// <summary>
/// Four reasons for earning coin, from ingame 0 to level_up 3.
/// </summary>
public enum ReasonEarnCoin
{
    ingame,
    change_coin,
    mission,
    level_up
}
