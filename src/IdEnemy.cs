/*
 * Enemy ids: keys of DataConfigInGame.HASH_ID_ENEMY, and for the traps of
 * HASH_ID_ENEMY_TO_FILE_CONFIG only (they spawn from DataResourceInGame.trapMapWithZone).
 * Block grids send 1 to the normal, 7/8 to the trap and 13 to the rival spawner.
 */
public enum IdEnemy
{
    ENEMY_NORMAL = 1,
    ENEMY_TRAP_1 = 7,
    ENEMY_TRAP_2 = 8,
    ENEMY_COLLECT_ITEM = 10,
    RIVAL = 13,
    XP_RIVAL = 28,
    ENEMY_TRAP_NOAH_1 = 29,
    ENEMY_TRAP_NOAH_2 = 39,
    BOX_FEVER_1 = 40,
    BOX_FEVER_2 = 41
}
