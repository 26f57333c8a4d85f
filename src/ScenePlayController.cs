/*
 * Runs the gameplay scene. Start records the scene name for the run, then Init sets the static
 * instance and wires every subsystem in a fixed order. After that, Update hands each frame to the
 * ScenePlayStateController, and the public Update methods here walk the shared lists of enemies,
 * drones, items, objects and decorations. Lookup helpers pick nearest or random enemies, and
 * AddBonus puts a pooled bonus controller in place whenever a bonus level starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScenePlayController : MonoBehaviour
{
    [Header("Data Resource")]
    public DataResourceInGame dataResource;

    public EventInGame eventInGame;

    [SerializeField]
    private GameObject logGamePrefab;

    public List<DetectPositionSide> listDetectSideMap;

    public List<Transform> listDetectLaneRoad;

    public TypeControl typeControlShip;

    public PlayerInput playerInput;

    public AbsVehicleController shipController;

    public AbsEnemyController bossController;

    public List<AbsEnemyController> listEnemyController;

    public List<BaseDroneController> listDroneController;

    public DataEnemyNormal dataEnemyNormal;

    public List<AbsItemInGame> listItem;

    public ItemController itemController;

    public List<AbsObjectController> listObjectController;

    public SpawnDecorateController decorateController;

    public List<AbsDecorateController> listDecorate;

    public List<AbsDecorateController> listLights;

    public AbsBonus bonusController;

    public ObjectPoolManager poolManager;

    public SpawnEnemyController spawnEnemyController;

    public LaneRacingController laneRacingController;

    public DetechWhereCol detechWhereCol;

    public DroneSpawnController spawnDroneController;

    public FeverSpawnController spawnFeverController;

    [Header("UI")]
    public UIScenePlayView uiScenePlayManager;

    [HideInInspector]
    public bool isInit;

    public int levelBullet = 1;

    private int levelCurrent;

    public BackgroundManager backgroundManager;

    public Camera cameraFollow;

    public CameraController cameraController;

    public Camera uiCamera;

    public static ScenePlayController instance;

    /// <summary>
    /// This is a global multiplier on movement time: StepMoveEnemyManager and SpawnRockVolcano
    /// scale deltaTime by it, and Init resets it to 1.
    /// </summary>
    public float gameSpeed = 1f;

    /// <summary>
    /// This is a second factor that StepMoveEnemyManager applies only to the road step.
    /// </summary>
    public float gameSpeedWithFreezeDrone = 1f;

    public GameSpeedManager gameSpeedManager;

    public StepMoveEnemyManager stepMoveEnemyManager;

    public EventGamePlayManager evenGamePlayManager;

    public ScenePlayStateController gamePlayStateController
    {
        get;
        set;
    }

    private void Start()
    {
        ResultCollection.Instance.currentScene = "01 GamePlay";
        // During the first tutorial step, the profile is set up through SetUpDataFake before Init
        // reads it, for example for the selected vehicle in InitPlayer.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1)
        {
            DataController.instance.UserProfile.SetUpDataFake();
        }
        Init();
    }

    private void Update()
    {
        // Nothing runs per frame until Init has finished, because the state controller is created
        // inside it.
        if (isInit)
        {
            gamePlayStateController.UpdateState();
        }
    }

    public void Init()
    {
        instance = this;
        gameSpeed = 1f;
        Analystics.LogSceneName("01 GamePlay");
        typeControlShip = TypeControl.SWIPE;
        // The lists are created first so that the components initialised below can add to them.
        // Order matters later too: InitGameSpeedManager must come before anything reads
        // stepMoveEnemyManager, InitPool before InitPlayer spawns the ship, and InitPlayer before
        // InitCreateObjectPool reads the ship's bullet ids.
        InitCapacityList();
        InitLogGame();
        InitObserver();
        InitGameSpeedManager();
        playerInput.Init(this);
        InitCam();
        eventInGame.Init();
        detechWhereCol.Init(this);
        InitPool();
        InitPlayer();
        InitEnemy();
        InitItem();
        InitDrone();
        InitFever();
        InitBackground();
        InitStateGamePlay();
        InitUIScencePlay();
        InitOther();
        // Run totals are cleared here, after the subsystems are set up and before the first frame.
        ResultCollection.Instance.Reset();
        InitCreateObjectPool();
        // The side markers are placed near the end and read Camera.main and a zone transform.
        InitSideMap();
        DataController.instance.UpdateCameraCanvasGlobal(uiCamera);
        isInit = true;
        // This captures the piggy bank's reward percentage at the start of the run.
        Singleton<PiggyController>.Instance.rememberValuPercent = DataController.instance.PiggyProfile.CurrentPercentToReward;
    }

    private void InitCapacityList()
    {
        listItem = new List<AbsItemInGame>(18);
        listEnemyController = new List<AbsEnemyController>(16);
        listDroneController = new List<BaseDroneController>(2);
        listObjectController = new List<AbsObjectController>(18);
        listDecorate = new List<AbsDecorateController>(2);
        listLights = new List<AbsDecorateController>(2);
    }

    private void InitSideMap()
    {
        for (int i = 0; i < listDetectSideMap.Count; i++)
        {
            listDetectSideMap[i].Init();
        }
    }

    private void InitPlayer()
    {
        // This needs the pool from InitPool and the selected vehicle id from the profile.
        shipController = poolManager.SpawnShip(DataController.instance.UserProfile.dataPlayer.idVehicleSelect);
        shipController.Init(this);
    }

    private void InitEnemy()
    {
        laneRacingController.Init(this);
        spawnEnemyController.Init(this);
    }

    private void InitPool()
    {
        poolManager.Init(dataResource);
    }

    private void InitCreateObjectPool()
    {
        // Each capacity matches the number of entries its GetListId method adds; the weapon list
        // gets two or three entries.
        List<ObjectInit> listIdWeapon = new List<ObjectInit>(3);
        List<ObjectInit> listIdOtherObject = new List<ObjectInit>(5);
        List<ObjectInit> listIdItem = new List<ObjectInit>(2);
        List<ObjectInit> listIdEnemy = new List<ObjectInit>(7);
        List<ObjectInit> listIdEnemyWithZone = new List<ObjectInit>(2);
        GetListIdWeapon(listIdWeapon);
        GetListIdOtherObject(listIdOtherObject);
        GetListIdItem(listIdItem);
        GetListIdEnemy(listIdEnemy);
        GetListIdEnemyWithZone(listIdEnemyWithZone);
        poolManager.InitCreateObject(listIdWeapon, listIdOtherObject, listIdItem, listIdEnemy, listIdEnemyWithZone);
    }

    private void InitObserver()
    {
        evenGamePlayManager = base.gameObject.AddComponent<EventGamePlayManager>();
        // Plain assignment replaces any handler already attached, so this must run before other
        // components subscribe with +=, while the two job events below are added to.
        evenGamePlayManager.OnStartBonusLevel = new System.Action<IdBonusLevel>(AddBonus);
        evenGamePlayManager.UpdateJobData += new System.Action<int>(DataController.instance.UserProfile.UpdateQuantityJob);
        // Job progress events go straight to the user profile's UpdateQuantityJob overloads,
        // taking one int or two.
        evenGamePlayManager.UpdateJobDataWithQuantity += new System.Action<int, int>(DataController.instance.UserProfile.UpdateQuantityJob);
    }

    private void InitItem()
    {
        itemController = base.gameObject.AddComponent<ItemController>();
        itemController.Init(this);
    }

    private void InitDrone()
    {
        // The drone and fever spawners are read with GetComponent, so they must already sit on
        // this GameObject, unlike the controllers added at runtime with AddComponent.
        spawnDroneController = base.gameObject.GetComponent<DroneSpawnController>();
        spawnDroneController.Init(this);
    }

    private void InitFever()
    {
        spawnFeverController = base.gameObject.GetComponent<FeverSpawnController>();
        spawnFeverController.Init(this);
    }

    private void InitUIScencePlay()
    {
        uiScenePlayManager.Init(this);
    }

    private void InitStateGamePlay()
    {
        // This is created at runtime, and Update starts driving it once isInit is true.
        gamePlayStateController = base.gameObject.AddComponent<ScenePlayStateController>();
        gamePlayStateController.gamePlayController = this;
        gamePlayStateController.Init();
    }

    private void InitBackground()
    {
        backgroundManager.InitFirst(this);
    }

    private void InitGameSpeedManager()
    {
        gameSpeedManager = base.gameObject.AddComponent<GameSpeedManager>();
        gameSpeedManager.Init(this);
        stepMoveEnemyManager = base.gameObject.AddComponent<StepMoveEnemyManager>();
        stepMoveEnemyManager.Init(this);
    }

    private void InitCam()
    {
        cameraController = cameraFollow.GetComponent<CameraController>();
        cameraController.Init(this);
    }

    private void InitOther()
    {
        decorateController.Init(this);
    }

    private void InitLogGame()
    {
    }

    private void GetListIdShip(List<int> listId)
    {
    }

    private void GetListIdEnemy(List<ObjectInit> listIdEnemy)
    {
        listIdEnemy.Add(new ObjectInit((int)IdEnemy.ENEMY_NORMAL, 2));
        listIdEnemy.Add(new ObjectInit(25, 2));
        listIdEnemy.Add(new ObjectInit(26, 2));
        listIdEnemy.Add(new ObjectInit(9, 4));
        listIdEnemy.Add(new ObjectInit(5, 1));
        listIdEnemy.Add(new ObjectInit(2, 2));
        listIdEnemy.Add(new ObjectInit(14, 10));
    }

    private void GetListIdEnemyWithZone(List<ObjectInit> listIdEnemyWithZone)
    {
        listIdEnemyWithZone.Add(new ObjectInit((int)IdEnemy.ENEMY_TRAP_1, 2));
        listIdEnemyWithZone.Add(new ObjectInit((int)IdEnemy.ENEMY_TRAP_2, 2));
    }

    private void GetListIdOtherObject(List<ObjectInit> listObjectOther)
    {
        listObjectOther.Add(new ObjectInit(0, 5));
        listObjectOther.Add(new ObjectInit(PoolId.ITEM_X2, 1));
        listObjectOther.Add(new ObjectInit(8, 1));
        listObjectOther.Add(new ObjectInit(2, 10));
        listObjectOther.Add(new ObjectInit(4, 5));
    }

    private void GetListIdWeapon(List<ObjectInit> listIdWeapon)
    {
        IdWeapon id = shipController.infoParameterShip.GetBulletId(WeaponType.MAIN);
        IdWeapon subBullet = shipController.infoParameterShip.GetBulletId(WeaponType.SUB);
        // When the main and sub weapons share one bullet id, a single entry with 30 is added;
        // otherwise each gets 15, so the totals match. Id 6 is always added with 8.
        if (id == subBullet)
        {
            listIdWeapon.Add(new ObjectInit((int)id, 30));
        }
        else
        {
            listIdWeapon.Add(new ObjectInit((int)id, 15));
            listIdWeapon.Add(new ObjectInit((int)subBullet, 15));
        }
        listIdWeapon.Add(new ObjectInit(6, 8));
    }

    private void GetListIdItem(List<ObjectInit> listObjectItem)
    {
        listObjectItem.Add(new ObjectInit((int)IdItemInGame.COIN, 5));
        listObjectItem.Add(new ObjectInit((int)IdItemInGame.EXP, 5));
    }

    public void UpdatePlayer()
    {
        shipController.UpdateFrame();
        // The ship updates before input is checked each frame.
        playerInput.CheckUserInput();
    }

    public void UpdateBonus()
    {
        // bonusController stays null until the first bonus level starts.
        if (bonusController != null)
        {
            bonusController.UpdateFrame();
        }
    }

    public void UpdateDrone()
    {
        for (int i = 0; i < listDroneController.Count; i++)
        {
            listDroneController[i].UpdateFrame();
        }
    }

    public void UpdateEnemy()
    {
        for (int i = 0; i < listEnemyController.Count; i++)
        {
            listEnemyController[i].UpdateState();
        }
        if (bossController != null)
        {
            bossController.UpdateState();
        }
    }

    public void UpdateItem()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].UpdateFrame();
        }
    }

    public Transform GetNearestEnemy(Transform callerTrans)
    {
        float minDistance = 99999f;
        float distance = 0f;
        Transform result = null;
        AbsEnemyController absEnemyController = null;
        for (int i = 0; i < listEnemyController.Count; i++)
        {
            absEnemyController = listEnemyController[i];
            // This skips anything not tagged Enemy and anything below the caller, and measures
            // distance in 2D. With two qualifying enemies 3 and 5 units away, the first is
            // returned, and the result is null if none qualify.
            if (!absEnemyController.CompareTag("Enemy") || absEnemyController.mTrans.position.y < callerTrans.position.y)
            {
                continue;
            }
            distance = Vector2.Distance(callerTrans.position, absEnemyController.mTrans.position);
            if (distance < minDistance)
            {
                minDistance = distance;
                result = absEnemyController.mTrans;
            }
        }
        return result;
    }

    public Transform GetRandomEnemy()
    {
        Transform result = null;
        // Unlike GetNearestEnemy, no tag or position filter applies here.
        if (listEnemyController.Count == 0)
        {
            return null;
        }
        int index = Random.Range(0, listEnemyController.Count);
        result = listEnemyController[index].mTrans;
        return result;
    }

    public Transform GetRandomEnemyWithBoss()
    {
        Transform result = GetRandomEnemy();
        // The boss is used only when the regular enemy list is empty.
        if (result == null && bossController != null)
        {
            result = bossController.mTrans;
        }
        return result;
    }

    public void UpdateObject()
    {
        for (int i = 0; i < listObjectController.Count; i++)
        {
            listObjectController[i].UpdateFrame();
        }
    }

    public void UpdateDecorate()
    {
        for (int i = 0; i < listDecorate.Count; i++)
        {
            listDecorate[i].UpdateFrame();
        }
        for (int j = 0; j < listLights.Count; j++)
        {
            listLights[j].UpdateFrame();
        }
        // The decoration and light lists update before the decorate spawner.
        decorateController.UpdateFrame();
    }

    public void UpdateBackground()
    {
        backgroundManager.UpdateFrame();
    }

    public void UpdateDistanceMove()
    {
        stepMoveEnemyManager.UpdateFrame();
    }

    public void UpdateViewController()
    {
        uiScenePlayManager.UpdateFrame();
    }

    public void SpawnEnemy()
    {
        spawnEnemyController.SpawnEnemy();
    }

    public void AddBonus(IdBonusLevel idBonusLevel)
    {
        // Every bonus level uses pool id 1 regardless of idBonusLevel, placed at the origin with z
        // -12, and the previous controller reference is replaced.
        bonusController = poolManager.SpawnGameObj(1).GetComponent<AbsBonus>();
        bonusController.Init(new Vector3(0f, 0f, -12f));
    }

    public float DistanceFromCamToBg()
    {
        float zGap = cameraFollow.transform.position.z - backgroundManager.transform.position.z;
        // This takes the absolute z gap, so the result is positive whichever side of the
        // background the camera is on.
        return (zGap > 0f) ? zGap : -zGap;
    }
}
