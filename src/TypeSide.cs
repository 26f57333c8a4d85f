/// <summary>
/// Four sides, Left, Right, Bottom and Top, numbered 0 to 3.
/// </summary>
public enum TypeSide
{
    Left,
    Right,
    Bottom,
    Top
}
