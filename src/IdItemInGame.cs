/*
 * Index into DataResourceInGame.listObjItemInGame; NONE means no drop.
 */
public enum IdItemInGame
{
    NONE = -1,
    GEM = 0,
    MISSION_ITEM = 1,
    BOOSTER = 2,
    ARMOR = 3,
    POWER_UP = 4,
    MAGNET = 5,
    X2_SCORE = 6,
    COIN = 8,
    EXP = 9,
    FEVER = 10
}
