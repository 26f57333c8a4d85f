/*
 * Spawns lane decorations on a random timer during play. UpdateFrame counts time, calls Spawn when
 * the delay passes and draws a new delay; Spawn takes a pooled decoration for the current zone,
 * places it at the edge it asks for and adds it to the scene's decoration list. Bonus level events
 * pause spawning, and the FEVER2 bonus also hides every decoration already out.
 */
using UnityEngine;

public class SpawnDecorate : MonoBehaviour, ISpawnDecorate
{
    private ScenePlayController scenePlayController;
    private ObjectPoolManager poolManager;
    private TypeZone typeZone;
    private bool canSpawn;
    private int i_TimeDelay;

    [SerializeField] private Transform edgeLeft;
    [SerializeField] private Transform edgeRight;
    [SerializeField] private Transform mid;

    private float f_TempTimeCount;
    /// <summary>
    /// Integer Random.Range excludes the max, so the defaults give a delay of 5, 6 or 7 seconds.
    /// </summary>
    [SerializeField] private int timeDelayMinDecorater = 5;
    [SerializeField] private int timeDelayMaxDecorater = 8;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        poolManager = scenePlayController.poolManager;
        typeZone = DataController.instance.UserProfile.levelBossData.typeZone;
        i_TimeDelay = UnityEngine.Random.Range(timeDelayMinDecorater, timeDelayMaxDecorater);
        canSpawn = true;
        AddListener();
    }

    public void AddListener()
    {
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += StartBonusLevel;
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += EndBonusLevel;
    }
    

    public void UpdateFrame()
    {
        if (!canSpawn) return;
        f_TempTimeCount += Time.deltaTime;
        if (f_TempTimeCount > i_TimeDelay)
        {
            Spawn();
            i_TimeDelay = UnityEngine.Random.Range(timeDelayMinDecorater, timeDelayMaxDecorater);
            f_TempTimeCount = 0;
        }
    }

    private void StartBonusLevel(IdBonusLevel idBonusLevel)
    {
        canSpawn = false;
        if (idBonusLevel == IdBonusLevel.FEVER2)
        {
            DeleteDecorate();
        }
    }
    private void EndBonusLevel(IdBonusLevel idBonusLevel)
    {
        canSpawn = true;
        // The timer restarts, so the first decoration after a bonus comes a full delay later.
        f_TempTimeCount = 0;
    }


    /// <summary>
    /// Random Decorater
    /// Hàm spawn deco
    /// </summary>
    public void Spawn()
    {
        AbsDecorateController itemDecor;
        int i_RandomIndexDecorate;
        Vector3 v3_PosSpawn = Vector3.zero;

        // No decoration appears while any enemy in the scene is tagged Trap.
        if (CheckHaveTrap())
        {
            return;
        }

        // Index 8 is one of nine choices; during either fever state or while a fever item is held
        // it is not re-rolled, and that spawn is skipped.
        i_RandomIndexDecorate = UnityEngine.Random.Range(0, 9);
        if(i_RandomIndexDecorate == 8)
        {
            if (scenePlayController.shipController.stateParameterShip.isFever1 ||
                scenePlayController.shipController.stateParameterShip.isFever2 ||
                scenePlayController.itemController.GetNumberItemCurrent((int)IdItemInGame.FEVER) > 0) return;
        }
        itemDecor = poolManager.SpawnDecorate(i_RandomIndexDecorate, typeZone);

        // If the edge matches none of the cases, the position stays at the origin.
        switch (itemDecor.edgeSpawn)
        {
            case EDGE_SPAWN.EDGE_LEFT:
                v3_PosSpawn = edgeLeft.position;
                break;
            case EDGE_SPAWN.EDGE_RIGHT:
                v3_PosSpawn = edgeRight.position;
                break;
            case EDGE_SPAWN.MID:
                v3_PosSpawn = mid.position;
                break;
        }
        itemDecor.Init(scenePlayController, v3_PosSpawn);
        scenePlayController.listDecorate.Add(itemDecor);
        itemDecor.gameObject.SetActive(true);
    }

    private bool CheckHaveTrap()
    {
        for (int i = 0; i < scenePlayController.listEnemyController.Count; i++)
        {
            if (scenePlayController.listEnemyController[i].gameObject.CompareTag("Trap"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Kill all decorate 
    /// </summary>
    public void DeleteDecorate()
    {
        // Only deactivates the objects; their entries stay in the scene list.
        for(int i = 0; i < scenePlayController.listDecorate.Count; i++)
        {
            scenePlayController.listDecorate[i].gameObject.SetActive(false);
        }
    }
}
