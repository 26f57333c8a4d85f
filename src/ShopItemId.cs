/*
 * Vehicle ids (DataConfig.HASH_ID_VEHICLE keys).
 */
public enum ShopItemId
{
    CAR_BOSS_GUN = 17
}
