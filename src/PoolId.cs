/*
 * Index into DataResourceInGame.listObjInGame (ObjectPoolManager.SpawnGameObj).
 */
public static class PoolId
{
    public const int ITEM_X2 = 7;
}
