/*
 * Index into DataResourceInGame.listObjInGame (ObjectPoolManager.SpawnGameObj).
 */
public enum PoolingGameObject
{
    PARTICLE_ENEMY = 2,
    PLAY_SHIP_NITROUS = 3,
    PARTICLE_ENEMY_WATER = 5
}
