/// <summary>
/// Two new car states: NewCarUnlock is 0 and NewCarInactivate is 1.
/// </summary>
public enum NewCarState
{
    NewCarUnlock,
    NewCarInactivate
}
