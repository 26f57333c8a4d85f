/*
 * Pick-up ids (DataConfig.HASH_ID_PICK_UP keys 100-106).
 */
public enum IdPickUp
{
    FEVER_1 = 102,
    FEVER_2 = 106
}
