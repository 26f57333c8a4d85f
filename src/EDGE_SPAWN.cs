/// <summary>
/// Spawn side: the left edge, the right edge or the middle.
/// </summary>
public enum EDGE_SPAWN
{
    EDGE_LEFT,
    EDGE_RIGHT,
    MID
}
