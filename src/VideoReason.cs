/// <summary>
/// Video reasons BOOST, RESPAWN and GET_REWARD, numbered 0 to 2 in order.
/// </summary>
public enum VideoReason
{
    BOOST,
    RESPAWN,
    GET_REWARD
}
