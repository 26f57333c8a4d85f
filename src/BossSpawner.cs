/*
 * Spawns the level's boss from the pool and puts the boss avatar from the player's level boss data
 * on it. The single instance is created lazily, and Init has to run before Spawn to load
 * levelBoss.
 */
using UnityEngine;
using DG.Tweening;

public class BossSpawner : AbsSpawnEnemy
{
    protected static AbsSpawnEnemy instance = null;
    public static AbsSpawnEnemy Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BossSpawner();
            }
            return instance;
        }
    }
    LevelBossData levelBoss;
    public override void Init(ScenePlayController scenePlayController)
    {
        base.Init(scenePlayController);
        // Read at Init, so later changes to the profile's boss data are not seen until Init runs
        // again.
        levelBoss = DataController.instance.UserProfile.levelBossData;
    }

    public override AbsEnemyController Spawn()
    {
        AbsEnemyController absEnemyController = scenePlayController.poolManager.SpawnBoss((int)levelBoss.idBoss);
        Sprite sprite = DataController.instance.dataResource.GetAvatarRival(levelBoss.idSpriteBoss);
        // Bosses without an AvatarEnemy component are returned without an avatar.
        if (absEnemyController.GetComponent<AvatarEnemy>() != null)
        {
            absEnemyController.GetComponent<AvatarEnemy>().SetupAvatar(sprite);
        }
        return absEnemyController;
    }
}
