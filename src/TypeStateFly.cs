/// <summary>
/// Fly states: GO_UP is 0 and GO_DOWN is 1.
/// </summary>
public enum TypeStateFly
{
    GO_UP,
    GO_DOWN
}
