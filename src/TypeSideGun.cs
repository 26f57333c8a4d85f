/// <summary>
/// Side gun sides: LEFT is 0 and RIGHT is 1.
/// </summary>
public enum TypeSideGun
{
    LEFT,
    RIGHT
}
