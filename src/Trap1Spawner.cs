/*
 * Spawns the first kind of trap, choosing one of two trap ids with equal odds, in the zone type
 * read from the level boss data at Init.
 */
using UnityEngine;
public class Trap1Spawner : AbsSpawnEnemy
{
    protected static AbsSpawnEnemy instance = null;
    public static AbsSpawnEnemy Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Trap1Spawner();
            }
            return instance;
        }
    }
    TypeZone typeZone;
    private readonly int PERCENT_SPAWN_TRAP_1 = 50;
    public override void Init(ScenePlayController scenePlayController)
    {
        base.Init(scenePlayController);
        typeZone = DataController.instance.UserProfile.levelBossData.typeZone;
    }
    public override AbsEnemyController Spawn()
    {
        // The integer roll covers 0 to 99, so values below 50 give ENEMY_TRAP_1 half of the time.
        IdEnemy idEnemy = UnityEngine.Random.Range(0, 100) < PERCENT_SPAWN_TRAP_1 ? IdEnemy.ENEMY_TRAP_1 : IdEnemy.ENEMY_TRAP_NOAH_1;
        return scenePlayController.poolManager.SpawnEnemyWithZone((int)idEnemy, typeZone);
    }
}
