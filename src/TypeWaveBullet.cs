/// <summary>
/// Wave bullet types; NONE, with the value 0, is the only member.
/// </summary>
public enum TypeWaveBullet
{
    NONE
}
