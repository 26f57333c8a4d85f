/// <summary>
/// Its only member NONE is 0, and so the default value.
/// </summary>
public enum JobDifficultType
{
    NONE
}
