/// <summary>
/// BossH move types: MoveToPoint is 0 and MoveElip is 1.
/// </summary>
public enum TypeMoveBossH
{
    MoveToPoint,
    MoveElip
}
