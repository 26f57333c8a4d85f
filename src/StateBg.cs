/// <summary>
/// Two values: LOOP is 0 and MOVE is 1.
/// </summary>
public enum StateBg
{
    LOOP,
    MOVE
}
