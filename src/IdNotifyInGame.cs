/// <summary>
/// Notification ids; JOB_AND_MISSION, the only member, has the value 0.
/// </summary>
public enum IdNotifyInGame
{
    JOB_AND_MISSION
}
