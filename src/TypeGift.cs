/*
 * Index into DataResource.listIconReward and listFxIconReward (0 coin, 1 gem, 3 exp).
 */
public enum TypeGift
{
    COIN,
    DIAMOND,
    FUEL,
    EXP,
    GOLD_CASH,
    MAX_FUEL,
    UNLIMITED_FUEL,
    DRONE_1,
    DRONE_2,
    DRONE_3,
    DRONE_4,
    DRONE_5,
    DRONE_6,
    X2_COIN
}
