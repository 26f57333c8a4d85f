/// <summary>
/// Three piggy states, PiggyLock through PiggyCollectPercent, numbered 0 to 2 in order.
/// </summary>
public enum StatePiggy
{
    PiggyLock,
    PiggyCoolDowning,
    PiggyCollectPercent
}
