/// <summary>
/// Boss types; NONE, with the value 0, is the only member.
/// </summary>
public enum TypeBoss
{
    NONE
}
