/// <summary>
/// Three reasons for spending coin, each an upgrade: drone, car, lab.
/// </summary>
public enum ReasonSpentCoin
{
    upgrade_drone,
    upgrade_car,
    upgrade_lab
}
