/*
 * Index into DataResourceInGame.listObjWeapon (ObjectPoolManager.SpawnBullet).
 * 6 and 13 (the DFA rocket) are used as literals.
 */
public enum IdWeapon
{
    BULLET_SHIP_BLUE = 0,
    BULLET_SHIP_GREEN = 1,
    BULLET_SHIP_PINK = 2,
    BULLET_SHIP_PURPLE = 3,
    BULLET_SHIP_YELLOW = 4,
    BULLET_RAPID = 7,
    BULLET_PIERCING = 8,
    BULLET_AOE = 9,
    BULLET_HOMMING = 10
}
