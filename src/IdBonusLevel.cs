/// <summary>
/// Bonus level ids by declaration order: FEVER1 is 0, FEVER2 is 1.
/// </summary>
public enum IdBonusLevel
{
    FEVER1,
    FEVER2
}
