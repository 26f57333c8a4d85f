/*
 * Drives enemy spawning for a play session. Init takes the singleton sub-spawners and initialises
 * them, loads the level's comma-separated block pattern, and hooks gameplay events. SpawnEnemy
 * runs only after the first swipe and never during a boss, bonus planes or a delay. It spawns one
 * five-lane row at a time once the slowest enemy of the last row has moved far enough. Blocks are
 * chosen at random for each block type in the pattern, which cycles. Queued rivals and XP rivals
 * take the place of suitable block enemies. SpawnBoss waits for fever and bonus phases to end,
 * then places the boss.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpawnEnemyController : MonoBehaviour
{
    public static SpawnEnemyController instance;

    /// <summary>
    /// Random vertical offset added to a spawn position when the block allows random placement,
    /// between offsetSpawnMin and offsetSpawnMax.
    /// </summary>
    [Range(-3, 0)]
    [SerializeField]
    float offsetSpawnMin;

    [Range(0, 3)]
    [SerializeField]
    float offsetSpawnMax;

    ScenePlayController scenePlayController;

    LaneRacingController laneRacingController;

    private string[] levelOrderBlock;

    TypeBlock[] blockOrders;

    /// <summary>
    /// -1 means no block has been loaded yet; otherwise it is the next row to spawn within the
    /// current block.
    /// </summary>
    private int indexRowSpawnCurrent;

    private int indexBlockSpawnCurrent;

    private float ySpawnEnemy = 0;

    /// <summary>
    /// Stays false until the player's first swipe, so no rows spawn before that.
    /// </summary>
    bool canSpawnEnemy = false;

    bool spawningPlanes = false;

    public bool delaySpawn = false;

    bool spawnedBoss = false;

    List<RivalData> listRivalCanAppear;

    bool changeRivalToXp = false;

    RivalData dataRivalChangeToXp;

    void Start()
    {
        instance = this;
    }

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        laneRacingController = scenePlayController.laneRacingController;
        dataInputController = DataController.instance.dataInput;
        dataPlayer = DataController.instance.UserProfile.dataPlayer;
        ySpawnEnemy = laneRacingController.GetYSpawnEnemy();

        // The sub-spawners must be initialised first, because InitInforBoss and InitListener both
        // use rivalSpawner.
        InitEnemySpawner();

        InitSpawnBlock();

        InitInforBoss();
        InitListener();
    }

    void InitSpawnBlock()
    {
        var idVehicleSelect = dataPlayer.idVehicleSelect;
        var vehicleId = DataConfig.HASH_ID_VEHICLE[idVehicleSelect];

        // The tutorial's first step uses its own boss pattern instead of the player's current boss
        // level.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && (MainMenuTutorialManager.TutorialProcess == 1))
        {
            levelOrderBlock = dataInputController.levelBossTut1.GetPattern().Split(',');
        }
        else
        {
            levelOrderBlock = DataController.instance.UserProfile.levelBossData.GetPattern().Split(',');
        }

        // Each comma-separated entry becomes one block type, so a pattern with three entries gives
        // three block types, used in order and then repeated.
        blockOrders = new TypeBlock[levelOrderBlock.Length];
        for (int i = 0; i < blockOrders.Length; i++)
        {
            blockOrders[i] = MzU.ParseEnum<TypeBlock>(levelOrderBlock[i]);
        }
        indexRowSpawnCurrent = -1;
        indexBlockSpawnCurrent = 0;
        speedEnemyFollow = 10f;
        canSpawnEnemy = false;
        dataBlockManager = new DataBlockManager();
        dataBlockManager.Init(scenePlayController);
    }

    void InitListener()
    {
        scenePlayController.playerInput.OnFirstTimeSwipe += () =>
        {
            canSpawnEnemy = true;
        };

        // Rival-to-XP conversion is only checked on score changes outside endless mode.
        if (!rivalSpawner.IsPlayEndless())
        {
            scenePlayController.evenGamePlayManager.OnScoreChange += CheckHaveRivalXP;
        }

        scenePlayController.evenGamePlayManager.OnStartBonusLevel += idBonus =>
        {
            spawningPlanes = true;

            // The coroutine is kept in a field so the bonus-end handler can stop this exact
            // instance.
            spawnPlanes = I_RequestSpawnPlanes();
            StartCoroutine(spawnPlanes);
        };

        scenePlayController.evenGamePlayManager.OnEndBonusLevel += idBonus =>
        {
            StopCoroutine(spawnPlanes);

            DeleteEnemyWithItem();

            // Normal spawning stays blocked for one more second after the bonus ends, while
            // remaining enemies are destroyed.
            CoroutineUtil.After(this, 1f, () =>
            {
                spawningPlanes = false;
            });
        };

        scenePlayController.evenGamePlayManager.RivalSpanw += (RivalData rivalData) =>
        {
            listRivalCanAppear.Add(rivalData);
        };

        scenePlayController.evenGamePlayManager.delaySpawnEnemy += (delay) =>
        {
            delaySpawn = delay;
        };
    }

    List<RivalData> listRivalPlayed;
    IEnumerator spawnPlanes;

    void InitInforBoss()
    {
        listRivalCanAppear = new List<RivalData>();
        listRivalPlayed = rivalSpawner.listRialPlayed;
    }

    public void SpawnEnemy()
    {
        if (!canSpawnEnemy)
            return;

        if (spawnedBoss)
        {
            return;
        }

        if (spawningPlanes)
        {
            return;
        }

        if (delaySpawn)
        {
            return;
        }

        // A new row is spawned once the gap between the spawn line and the followed enemy's
        // yPosIfNotDelay exceeds the spacing the block gives for the previous row. If no followed
        // enemy is active, the row spawns at once.
        if (enemyFollow != null && enemyFollow.gameObject.activeInHierarchy)
        {
            if (ySpawnEnemy - enemyFollow.yPosIfNotDelay > dataBlockManager.GetDistance(indexRowSpawnCurrent - 1))
            {
                RequestSpawnEnemy();
            }
        }
        else
        {
            RequestSpawnEnemy();
        }
    }

    public void RequestSpawnEnemy()
    {
        Vector3 posSpawn;

        this.CheckStateSpawnBlock();

        int idEnemyCurrent;

        AbsEnemyController enemy = null;

        // Resetting to 15 makes the slowest enemy in this row, with speed below 15, the new enemy
        // to follow. If every enemy in the row moves at 15 or faster, the previous one is kept.
        speedEnemyFollow = 15;

        for (int i = 0; i < 5; i++)
        {
            // The block matrix is stored flat with five lanes per row. For example, row 2 in lane
            // 3 is index 2 * 5 + 3 = 13.
            idEnemyCurrent = indexRowSpawnCurrent * 5 + i;

            // A value of 0 marks an empty lane.
            if (dataBlockManager.matrixEnemy[idEnemyCurrent] != 0)
            {
                posSpawn = laneRacingController.GetPosLane(i);

                bool changeEnemy = dataBlockManager.CheckCanRamdomPosition(indexRowSpawnCurrent, dataBlockManager.matrixEnemy[idEnemyCurrent]);

                bool rivalCanSpawn = dataBlockManager.CheckCanChangeEnemy(dataBlockManager.matrixEnemy[idEnemyCurrent]);

                if (changeEnemy)
                {
                    posSpawn.y += Random.Range(offsetSpawnMin, offsetSpawnMax);
                }

                // co boss
                if (listRivalCanAppear.Count > 0 && rivalCanSpawn)
                {
                    var rivalInfo = listRivalCanAppear.First();

                    listRivalCanAppear.RemoveAt(0);

                    enemy = this.SpawnRival((int)IdEnemy.RIVAL, posSpawn, rivalInfo);
                }
                else
                    // thanh thuc ne
                    if (changeRivalToXp && rivalCanSpawn)
                {
                    enemy = this.SpawnXP_Rival(13, posSpawn, dataRivalChangeToXp);
                    changeRivalToXp = false;
                }
                else
                {
                    enemy = this.SpawnEnemy(dataBlockManager.matrixEnemy[idEnemyCurrent], posSpawn);
                }

                if (speedEnemyFollow > enemy.infoParameter.speedMove)
                {
                    speedEnemyFollow = enemy.infoParameter.speedMove;
                    enemyFollow = enemy;
                }
            }
        }
        // The row index advances after the row is spawned, so CheckStateSpawnBlock sees when the
        // block is used up.
        this.indexRowSpawnCurrent++;
    }

    private IEnumerator I_RequestSpawnPlanes()
    {
        var offsetDelaySpawn = 0.7f;

        // The first plane waits for the fever state change time, plus 0.7 seconds, plus half the
        // game speed.
        yield return Yielders.Get(DataController.instance.dataFever.timeChangeState + offsetDelaySpawn + scenePlayController.gameSpeed / 2);

        float timeDelaySpawn = planeSpawner.dataTempestLevel.deltaTimeSpawnEnemy;

        // The loop never ends on its own; the OnEndBonusLevel handler stops it.
        while (true)
        {
            var enemyController = planeSpawner.Spawn();

            scenePlayController.listEnemyController.Add(enemyController);

            enemyController.Init(scenePlayController, Vector3.right * 12);

            enemyController.gameObject.SetActive(true);

            yield return Yielders.Get(timeDelaySpawn);
        }
    }

    AbsSpawnEnemy normalSpawner;

    AbsSpawnEnemy trap1Spawner;

    AbsSpawnEnemy trap2Spawner;

    AbsSpawnEnemy bossSpawner;

    RivalSpawner rivalSpawner;

    PlaneSpanwer planeSpawner;

    public void InitEnemySpawner()
    {
        normalSpawner = NormalEnemySpawner.Instance;
        trap1Spawner = Trap1Spawner.Instance;
        trap2Spawner = Trap2Spawner.Instance;
        bossSpawner = BossSpawner.Instance;
        rivalSpawner = RivalSpawner.Instance;
        planeSpawner = PlaneSpanwer.Instance;
        normalSpawner.Init(scenePlayController);
        trap1Spawner.Init(scenePlayController);
        trap2Spawner.Init(scenePlayController);
        bossSpawner.Init(scenePlayController);
        rivalSpawner.Init(scenePlayController);
        planeSpawner.Init(scenePlayController);
    }

    public AbsEnemyController SpawnEnemy(int id, Vector3 posStart)
    {
        AbsEnemyController enemyController = null;

        // Known ids go to their own spawners. Any other id is taken from the pool manager by that
        // id.
        switch (id)
        {
            case (int)IdEnemy.ENEMY_NORMAL:
                enemyController = normalSpawner.Spawn();
                break;

            case (int)IdEnemy.ENEMY_TRAP_1:
                enemyController = trap1Spawner.Spawn();
                break;

            case (int)IdEnemy.ENEMY_TRAP_2:
                enemyController = trap2Spawner.Spawn();
                break;

            case (int)IdEnemy.RIVAL:
                enemyController = rivalSpawner.Spawn();
                break;

            default:
                enemyController = scenePlayController.poolManager.SpawnEnemy(id);
                break;
        }

        scenePlayController.listEnemyController.Add(enemyController);

        enemyController.Init(scenePlayController, posStart);

        enemyController.gameObject.SetActive(true);

        return enemyController;
    }

    public AbsEnemyController SpawnRival(int id, Vector3 posStart, RivalData rivalData)
    {
        AbsEnemyController enemyController = rivalSpawner.Spawn(rivalData);

        scenePlayController.listEnemyController.Add(enemyController);

        enemyController.Init(scenePlayController, posStart);

        enemyController.gameObject.SetActive(true);

        return enemyController;
    }

    public AbsEnemyController SpawnXP_Rival(int id, Vector3 posStart, RivalData rivalData)
    {
        AbsEnemyController enemyController = rivalSpawner.SpawnXP_RIVAL(rivalData);

        scenePlayController.listEnemyController.Add(enemyController);

        enemyController.Init(scenePlayController, posStart);

        enemyController.gameObject.SetActive(true);

        return enemyController;
    }

    private void GetBlock(TypeBlock blockLevel)
    {

        // A block is picked at random from all blocks listed for this block type. A null entry
        // leaves the previous block data in place.
        var index = Random.Range(0, dataInputController.listDataBlocks[blockLevel].dataBlocks.Count);

        dataBlock = dataInputController.listDataBlocks[blockLevel].dataBlocks[index];

        if (dataBlock == null)
        {
            return;
        }

        dataBlockManager.SetDataBlock(dataBlock);
    }

    public void CheckStateSpawnBlock()
    {
        // A new block is loaded before the first row and after the last row of the current block.
        // The row index then goes back to 0 and the pattern moves to its next entry.
        if (indexRowSpawnCurrent == -1 || indexRowSpawnCurrent == dataBlockManager.GetNumberRowInBlock())
        {
            GetBlock(blockOrders[indexBlockSpawnCurrent]);

            this.indexRowSpawnCurrent = 0;

            this.RollBlockSpawn();
        }
    }

    private void RollBlockSpawn()
    {
        indexBlockSpawnCurrent++;

        // The pattern wraps around. With three entries the block index goes 0, 1, 2, 0, and so on.
        if (indexBlockSpawnCurrent == levelOrderBlock.Length)
        {
            indexBlockSpawnCurrent = 0;
        }
    }

    DataInputController dataInputController;

    DataPlayer dataPlayer;

    DataBlock dataBlock;

    public DataBlockManager dataBlockManager;

    float speedEnemyFollow;

    AbsEnemyController enemyFollow;

    public void SpawnBoss()
    {
        // spawnedBoss is set as soon as the coroutine starts, so repeated calls are ignored.
        // Normal row spawning also stops during the wait before the boss appears.
        if (spawnedBoss) return;

        this.StartCoroutine(I_SpawnBoss());
    }

    private IEnumerator I_SpawnBoss()
    {
        spawnedBoss = true;

        // The boss is held back, checked once a second, while bonus planes are spawning, a fever
        // item is present, or the ship is in either fever state.
        while (spawningPlanes || scenePlayController.itemController.GetNumberItemCurrent((int)IdItemInGame.FEVER) != 0 ||
            scenePlayController.shipController.stateParameterShip.isFever1 ||
            scenePlayController.shipController.stateParameterShip.isFever2)
        {
            yield return Yielders.Get(1);
        }

        scenePlayController.backgroundManager.DelayUpdateDistance(true);

        DataController.instance.musicController.StartBossFight();

        yield return Yielders.Get(2);

        scenePlayController.evenGamePlayManager.OnBossAppear();

        yield return Yielders.Get(2);

        var enemy = bossSpawner.Spawn();

        Vector2 posBoss;

        posBoss.x = laneRacingController.GetPosLane(Lane.LANE_3).x;

        // The boss is centred on lane 3 at a height of the camera's orthographicSize plus 5.
        posBoss.y = scenePlayController.cameraFollow.orthographicSize + 5;

        enemy.Init(scenePlayController, posBoss);

        scenePlayController.bossController = enemy;

        enemy.gameObject.SetActive(true);
    }

    /// <summary>
    /// Picks the lowest-scoring played rival among those the score has passed. Example: rivals at
    /// 300, 800 and 1200 with a score of 1000 give the candidates 300 and 800, so the rival at 300
    /// is removed and queued as an XP rival. Rivals scoring 100000 or more are never picked. A new
    /// pick replaces any pending one that has not spawned yet.
    /// </summary>
    public void CheckHaveRivalXP(int score)
    {
        var xpScore = 100000;

        var id = -1;
        for (int i = 0; i < listRivalPlayed.Count; i++)
        {
            if (score > listRivalPlayed[i].Score)
            {
                if (listRivalPlayed[i].Score < xpScore)
                {
                    xpScore = listRivalPlayed[i].Score;
                    id = i;
                }
            }
        }

        if (id != -1)
        {
            dataRivalChangeToXp = listRivalPlayed[id];
            changeRivalToXp = true;
            listRivalPlayed.RemoveAt(id);
        }
    }

    public void DeleteEnemyWithItem()
    {
        // The list is walked from the end, so entries removed during the call do not shift entries
        // still to be visited.
        for (int i = scenePlayController.listEnemyController.Count - 1; i >= 0; i--)
        {
            scenePlayController.listEnemyController[i].HP(ConfigInGame.HP_MAX_TO_DESTROY_ENEMY_IMMEDIATELY, true);
        }
    }

    public void DeleteEnemyNoItem()
    {
        for (int i = scenePlayController.listEnemyController.Count - 1; i >= 0; i--)
        {
            scenePlayController.listEnemyController[i].HP(ConfigInGame.HP_MAX_TO_DESTROY_ENEMY_IMMEDIATELY, true);
        }
    }

    /// <summary>
    /// This is true from the moment SpawnBoss starts, even before the boss object exists.
    /// </summary>
    public bool HasBoss()
    {
        return spawnedBoss;
    }
}
