/// <summary>
/// Marks an item as consumable or non-consumable; it has only these two values.
/// </summary>
public enum ConsumType
{
    CONSUMABLE,
    NON_CONSUMABLE
}
