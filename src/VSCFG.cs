/// <summary>
/// Holds TypeRocketDFA, whose values Red, Green and Yellow are numbered 0 to 2.
/// </summary>
public static class VSCFG
{
    public enum TypeRocketDFA
    {
        Red,
        Green,
        Yellow
    }
}
