/*
 * Index into DataResourceInGame.listObjInGame (ObjectPoolManager.SpawnGameObj).
 */
public enum InGameGameObjEnum
{
    fx_drone_freeze = 6
}
