/// <summary>
/// Shop pack ids; the only member, PACK_0, has the value 0.
/// </summary>
public enum ShopPackId
{
    PACK_0
}
