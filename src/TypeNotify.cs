/// <summary>
/// Notify types, energy_full through common, numbered 0 to 3 in declared order.
/// </summary>
public enum TypeNotify
{
    energy_full,
    leaderboard_done,
    leaderboard_1,
    common
}
