/// <summary>
/// Trade types: GEM is 0 and REAL_MONEY is 1.
/// </summary>
public enum TradeType
{
    GEM,
    REAL_MONEY
}
