/// <summary>
/// Four values, NONE through ADVANCE_GUN, numbered 0 to 3 in declared order.
/// </summary>
public enum ShowAnimGun
{
    NONE,
    MAIN_GUN,
    SIDE_GUN,
    ADVANCE_GUN
}
