/// <summary>
/// Its only member, NONE, is 0, the default of any GoodType field.
/// </summary>
public enum GoodType
{
    NONE
}
