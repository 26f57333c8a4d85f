/*
 * Compared with ShopDataBasePack.consumType, so the value is a ConsumType.
 */
public static class EnumTypeConsumable
{
    public const ConsumType Consumable = ConsumType.CONSUMABLE;
}
