/// <summary>
/// Four plain indices, 0 to 3; INDEX_0 is the default value.
/// </summary>
public enum IndexCommon
{
    INDEX_0,
    INDEX_1,
    INDEX_2,
    INDEX_3
}
