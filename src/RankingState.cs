/// <summary>
/// Three ranking states, numbered in order: STAY 0, DOWN 1, UP 2.
/// </summary>
public enum RankingState
{
    STAY,
    DOWN,
    UP
}
