/// <summary>
/// Piggy collect types Coin, Diamod, GoldCash and Fuel, numbered 0 to 3.
/// </summary>
public enum TypeCollectPiggy
{
    Coin,
    Diamod,
    GoldCash,
    Fuel
}
