/*
 * A singleton MonoBehaviour that persists across scenes and wires the game's global services.
 * Awake keeps the first instance across scene loads and destroys later copies. Init then sets up
 * the user profile before the services that read it. Update drives music every frame and an energy
 * regen tick once per second of unscaled time. Pausing the app forwards to each service's pause
 * handling once Init has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataController : MonoBehaviour
{
    public DataInputController dataInput;
    public DataResource dataResource;

    public CounterRegen counterObject;

    public LoadingSceneController sceneLoader;
    public MusicController musicController;
    public AudioAssistant audioAssitant;
    public InAppController inAppController;
    public SpawnCurrrency spawnCurrency;
    public PopUpManager popUpManager;
    public ExchangeController exchangecontroller;


    public Canvas canvasGlobal;


    public EnergyRegener energyRegener;
    public LeaderBoardRegener leaderboarderRegener;
    public PushNotificationManager pushNotifiManager;
    public FXHeartSpawner fxHeartSpawner;
    public VideoRewardController videoRewardController;
    [HideInInspector]
    public DataResourceFever dataFever;
    public RateController rateController;
    public static DataController instance { get; set;}
    public UserProfileController UserProfile { get; set;}
    public PiggyProfile PiggyProfile { get; set; }
    float tempCounter;
    float tempDeltaTime;
    public bool isInit;
    private void Awake()
    {
        tempDeltaTime = Time.unscaledDeltaTime;

        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

        }
        else if (instance != this)
        {
            Destroy(gameObject);
            // The return stops a duplicate from running Init against services the first instance
            // owns.
            return;
        }
        Init();

    }

    private void Update()
    {
        musicController.UpdateFrame();

        UpdateEachSecond();
    }
    void UpdateEachSecond()
    {
        // Unscaled time keeps the tick running when Time.timeScale changes. The counter starts at
        // 0, so the first frame ticks. After that it is reset to a full second rather than
        // carrying over the remainder.
        tempCounter -= Time.unscaledDeltaTime;
        if (tempCounter > 0)
        {
            return;
        }
        tempCounter = 1;
        if (!UserProfile.dataPlayer.isUnlimitedEnergy)
        {
            energyRegener.UpdateEachSecond();
        }
    }
    public void Init()
    {
        // Init is public and also called from Awake, so this flag turns repeat calls into no-ops.
        if (isInit)
        {
            return;
        }

        // UserProfile must already be a component on this GameObject, whereas PiggyProfile is
        // added here.
        UserProfile = gameObject.GetComponent<UserProfileController>();
        PiggyProfile = gameObject.AddComponent<PiggyProfile>();
        PiggyProfile.Init();
        Singleton<PiggyController>.Instance.Init();

        // UserProfile is initialized before the steps below, which read UserProfile.dataPlayer.
        // In-app setup is skipped during the first-time tutorial.
        UserProfile.Init(this);
        if (!MainMenuTutorialManager.IsFirstTimeTutorial)
        {
            inAppController.InitConstant();
        }
        musicController.Init();
        audioAssitant.InitConstant();
        popUpManager.InitConstant();
        exchangecontroller.InitConstant();
        rateController.Init();
        if (!UserProfile.dataPlayer.isUnlimitedEnergy)
            energyRegener.Init();
        leaderboarderRegener.Init();

        pushNotifiManager.Init();
        videoRewardController.Init();
        Analystics.Init();

        isInit = true;
    }

    public void UpdateCameraCanvasGlobal(Camera camera)
    {
        canvasGlobal.worldCamera = camera;

    }

    public void GoToNextScene()
    {
        sceneLoader.StartOpenLoading();
    }

    public int GetExpRequireToLevelUp()
    {
        if (IsMaxLevel())
            return 0;
        // Level 0 reads the same entry as level 1, and level 3 reads listUserExps[3]. At max level
        // the method returns 0 before indexing, because the level then equals the list count.
        var currentLevel = UserProfile.dataPlayer.level == 0 ? 1 : UserProfile.dataPlayer.level;
        return dataInput.listUserExps[currentLevel].expRequire;
    }

    public void SpawnCurrency(Sprite image, GameObject fx, Vector3 startPos, Vector3 endPos, int amount)
    {
        spawnCurrency.Spawn(image, fx, startPos, endPos, amount);
    }

    public CounterRegen GetCounter()
    {
        // Each call makes a new copy of the counterObject prefab, and the caller owns it.
        return Instantiate(counterObject);
    }

    public bool IsMaxLevel()
    {
        return UserProfile.dataPlayer.level == dataInput.listUserExps.Count;
    }

    public void SpawnerHeartFx(Vector3 position)
    {
        fxHeartSpawner.SpawnHeartFx(position);
    }

    public int GetAmountNeededMissionCollection()
    {
        return dataInput.GetAmountNeedMisionItemCollection();
    }

    /// <summary>
    /// Candidates are drones not yet unlocked, plus unlocked drones whose rankMax is below the shop
    /// maxRank. A result of -1 means none qualify.
    /// </summary>
    public int GetRandomIdDroneChest()
    {
        var listIdDrones = new List<int>();


        var listDataDrone = dataInput.listDataDrone;

        for (int i = 0; i < listDataDrone.Count; i++)
        {
            ShopDataDrone datashopDrone = listDataDrone[i];
            if (!UserProfile.IsThisDroneUnlocked(datashopDrone.id))
            {
                listIdDrones.Add(datashopDrone.id);
            }
            else
            {
                DroneInventory droneInventorry = UserProfile.GetDataDrone(datashopDrone.id);

                if (droneInventorry.rankMax < datashopDrone.maxRank)
                {
                    listIdDrones.Add(datashopDrone.id);
                }
            }
        }

        if (listIdDrones.Count == 0)
        {
            return -1;
        }
        return RandomDrone(listIdDrones);
    }

    int RandomDrone(List<int> listAvailable)
    {
        int value = 0;
        // The int form of Random.Range excludes the upper bound. On the first open the first
        // candidate is always chosen. On the second open the first candidate is skipped when there
        // are two or more, e.g. 3 candidates draw from indices 1 and 2. Later opens draw from all
        // candidates.
        switch (UserProfile.dataPlayer.numberTimeOpenChest)
        {
            case 0:
                value = listAvailable[0];
                break;
            case 1:
                value = listAvailable[Random.Range(listAvailable.Count > 1 ? 1 : 0, listAvailable.Count)];
                break;
            default:
                value = listAvailable[Random.Range(0, listAvailable.Count)];
                break;
        }
        UserProfile.UpdateTimeOpenChest(1);
        return value;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Only the transition into pause is handled, and only after Init has finished.
        if (pauseStatus && isInit)
        {
            ApplicationPause();
        }
    }

    void ApplicationPause()
    {
        UserProfile.ApplicationPause();
        leaderboarderRegener.ApplicationPause();
        energyRegener.ApplicationPause();
        pushNotifiManager.ApplicationPause();
    }
}
