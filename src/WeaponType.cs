/// <summary>
/// Weapon types: MAIN is 0 and SUB is 1.
/// </summary>
public enum WeaponType
{
    MAIN,
    SUB
}
