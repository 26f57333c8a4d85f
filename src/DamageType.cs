/// <summary>
/// Three damage kinds: NORMAL, DEPENDENCE and MAXIMUM, with values 0, 1 and 2 in that order.
/// </summary>
public enum DamageType
{
    NORMAL,
    DEPENDENCE,
    MAXIMUM
}
