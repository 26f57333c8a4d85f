/*
 * Enemy ids in block grids (keys of DataConfigInGame.HASH_ID_ENEMY) that keep their cell.
 */
public enum IdEnemyBrick
{
    GRID_BOSS_2 = 31,
    GRID_BOSS_3 = 32,
    SPAWNER_BOSS = 33,
    SPAWNER_BOSS_SUB = 34
}
