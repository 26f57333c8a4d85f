/// <summary>
/// Seven reasons for spending gems, from buy_sideGun 0 to revive 6.
/// </summary>
public enum ReasonSpentGem
{
    buy_sideGun,
    buy_advanceGun,
    buy_car,
    buy_fuel,
    upgrade_fuel,
    change_coin,
    revive
}
