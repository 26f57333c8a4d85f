/*
 * Keeps the player's profile in memory and writes most changes through PlayerPrefManager into
 * persistent preferences. The dataPlayer property returns either the real profile or a tutorial
 * profile, depending on a flag. Init runs once. It subscribes to PlayerPrefManager.UpdateData,
 * then runs LoadData, which either seeds preferences on first install or applies each pending
 * per-update migration once, after which DataPlayer.LoadData reads the preferences back. Init then
 * builds the job gate table, fetches boss-level data and counts a new play day. Most mutators
 * change a dataPlayer field, persist the new value, and sometimes set an analytics property or
 * report spending to the piggy controller. Inventories are searched linearly by id, and lookups
 * return false, 0 or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class UserProfileController : MonoBehaviour
{
    /// <summary>
    /// Real profile, filled from preferences by LoadData; dataPlayer returns it whenever
    /// isLoadFakeData is false.
    /// </summary>
    private DataPlayer dataReal = new DataPlayer();
    /// <summary>
    /// Tutorial profile, filled only by SetUpDataFake through LoadFakeDataTutorial; dataPlayer
    /// returns it while isLoadFakeData is true.
    /// </summary>
    private DataPlayer dataFullUpgrade = new DataPlayer();
    /// <summary>
    /// Set to true by SetUpDataFake and to false by RemoveDataFake. While it is true, every read
    /// and write through dataPlayer lands on dataFullUpgrade, but the PlayerPrefManager calls in
    /// the mutators still write to the same preferences.
    /// </summary>
    bool isLoadFakeData = false;

    /// <summary>
    /// Nearly every member reads and writes through this property, so the object it returns decides
    /// which profile a call changes.
    /// </summary>
    public DataPlayer dataPlayer
    {
        get
        {
            if (isLoadFakeData)
            {
                return dataFullUpgrade;
            }
            else
            {
                return dataReal;
            }
        }
    }

    public DataController DataController { get; set; }
    /// <summary>
    /// Keyed by the integer value of a job's targetJob; a true entry lets UpdateQuantityJob count
    /// progress for that target. InitDictionaryListJob only adds keys, so a key stays enabled after
    /// its job leaves the current slots.
    /// </summary>
    public Dictionary<int, bool> canUpdateQuantityJoy;
    public GameObject hack;

    /// <summary>
    /// Boss configuration for the current levelBoss; refreshed by Init, UpdateLevelBoss and
    /// RemoveDataFake.
    /// </summary>
    [HideInInspector] public LevelBossData levelBossData;

    /// <summary>
    /// Raised after each level-up in UpdateLevelPlayer; the null check skips it when there are no
    /// subscribers.
    /// </summary>
    public SingleMethod OnLevelUp;

    /// <summary>
    /// Makes Init a one-time operation, so the UpdateData subscription is added only once and data
    /// is not reloaded over live state.
    /// </summary>
    private bool isInit;

    /// <summary>
    /// Order matters. DataController must be assigned before LoadData, because loading and
    /// migrations read dataInput. LoadData must finish before the job table and the boss lookup,
    /// since both read dataPlayer fields it fills. A second call returns at once and keeps the
    /// first controller.
    /// </summary>
    public void Init(DataController dataController)
    {
        if (isInit)
        {
            return;
        }

        DataController = dataController;

        // UpdateLevelPlayer receives every UpdateData notification and filters for EXP itself.
        PlayerPrefManager.UpdateData += UpdateLevelPlayer;

        LoadData();

        // The dictionary exists only from here on, so CanUpdateQuantilyJob and UpdateQuantityJob
        // depend on Init having run.
        canUpdateQuantityJoy = new Dictionary<int, bool>();
        InitDictionaryListJob();
        // Reads levelBoss after loading, so the boss data matches the saved boss level.
        levelBossData = DataController.instance.dataInput.GetLevelBossData(dataPlayer.levelBoss);
        // Counts a new play day when the date has changed since the last recorded exit.
        InitDataDayPlay();

        isInit = true;
    }

    /// <summary>
    /// Marks the targetJob of each job in the current slots as countable. Two slots with the same
    /// target give a single key, and keys already present are kept. Example: slots pointing at jobs
    /// whose targets are 5, 5 and 7 add keys 5 and 7.
    /// </summary>
    void InitDictionaryListJob()
    {
        var listCurrent = dataPlayer.listCurrentIndexJob;

        for (int i = 0; i < listCurrent.Count; i++)
        {
            // Slot values are indices into dataInput.listJobs, so a stored index outside that list
            // throws here.
            int targetJob = (int)DataController.dataInput.listJobs[listCurrent[i]].targetJob;
            if (!canUpdateQuantityJoy.ContainsKey(targetJob))
            {
                canUpdateQuantityJoy.Add(targetJob, true);
            }
        }
    }

    /// <summary>
    /// Compares only calendar dates. A last exit at 23:59 followed by a start at 00:01 the next day
    /// counts as a new day; two sessions on the same date do not.
    /// </summary>
    public void InitDataDayPlay()
    {
        DateTime LatestPlay = PlayerPrefManager.DayNearestOutGame;
        DateTime CurrentTime = System.DateTime.Now;

        if (CurrentTime.Date > LatestPlay.Date)
        {
            UpdateDayPlayGame();
        }
    }

    /// <summary>
    /// Stores the moment the game was left, which InitDataDayPlay compares against on the next
    /// start.
    /// </summary>
    public void ApplicationPause()
    {
        PlayerPrefManager.DayNearestOutGame = UnbiasedTime.Instance.Now;
    }

    /// <summary>
    /// Handles PlayerPrefManager.UpdateData notifications. It ignores every type but EXP and does
    /// nothing at max level. While exp is below the requirement, it counts one more round played at
    /// this level. Otherwise it performs exactly one level-up per call: level +1, round counter
    /// back to 0, requirement subtracted from exp. Example: exp 130 with a requirement of 100 gives
    /// level +1 and exp 30.
    /// </summary>
    private void UpdateLevelPlayer(USER_DATA_SIMPLE typeUpdate)
    {
        if (typeUpdate != USER_DATA_SIMPLE.EXP)
        {
            return;
        }

        if (DataController.IsMaxLevel())
        {
            return;
        }

        var exp = this.dataPlayer.exp;
        var maxExpToLevel = DataController.GetExpRequireToLevelUp();

        if (maxExpToLevel > exp)
        {
            // Increments in memory first; UpdateNumberPlayWithLevelExp then stores the same value
            // again and persists it.
            dataPlayer.numberPlayWithLevelExp ++;
            UpdateNumberPlayWithLevelExp(dataPlayer.numberPlayWithLevelExp);
        }
        else
        {
            UpdateLevel(1);
            UpdateNumberPlayWithLevelExp(0);
            // Subtracting the requirement, rather than zeroing, keeps the surplus experience for
            // the next level.
            UpdateExp(-maxExpToLevel);

            // A running level-up count kept directly in PlayerPrefs under a StringHelper key; it
            // reads 0 when the key is absent and grows by one per level-up.
            int currentAmountLevelOwe = PlayerPrefs.GetInt(StringHelper.AMOUNT_LEVEL_OWE, 0);
            currentAmountLevelOwe++;
            PlayerPrefs.SetInt(StringHelper.AMOUNT_LEVEL_OWE, currentAmountLevelOwe);

            if (OnLevelUp != null)
            {
                OnLevelUp();
            }

            // Shows the rating prompt only on the new levels 50, 60, 70, 80, 90 and 100.
            if (dataPlayer.level % 10 == 0 && dataPlayer.level >= 50 && dataPlayer.level <= 100)
            {
                DataController.instance.rateController.Show();
            }
        }
    }

    #region Check
    /// <summary>
    /// Check is first time player open game
    /// </summary>
    /// <returns></returns>
    public bool IsFirstTimePlayGame()
    {
        // The flag stays 0 until MarkAsNotFirstTime writes 1, so an absent key means first launch.
        int firstTime = PlayerPrefs.GetInt(PlayerPrefManager.keyFirstTimePlay, 0);
        return firstTime == 0;
    }

    /// <summary>
    /// Besides the first-launch flag, marks every entry of UPDATE_VERSION_NEED_CHANGE as applied.
    /// On later launches a fresh install therefore skips all the migration blocks in LoadData.
    /// </summary>
    private void MarkAsNotFirstTime()
    {
        PlayerPrefs.SetInt(PlayerPrefManager.keyFirstTimePlay, 1);

        for (int i = 0; i < ConfigInGame.UPDATE_VERSION_NEED_CHANGE.Length; i++)
        {
            PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[i]);
        }
    }
    #endregion

    #region Garage Unlock
    /// <summary>
    /// Linear search by id; true on the first match, false for an empty list or no match.
    /// </summary>
    public bool IsThisCarUnlock(int id)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsThisGunSetUnlocked(int id)
    {
        for (int i = 0; i < dataPlayer.listGunSetInventory.Count; i++)
        {
            if (dataPlayer.listGunSetInventory[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Appends without checking ownership, so calling it twice for one id leaves two entries. It
    /// also records quantity 1 in preferences.
    /// </summary>
    public void UnlockGunSet(int id)
    {
        GunSetInventory gunSetInventory = new GunSetInventory();
        gunSetInventory.quantity += 1;
        gunSetInventory.id = id;

        dataPlayer.listGunSetInventory.Add(gunSetInventory);

        PlayerPrefManager.SetQuantityGunSet(id, 1);
    }

    /// <summary>
    /// Same search pattern as the vehicle and gun set checks, over the drone inventory.
    /// </summary>
    public bool IsThisDroneUnlocked(int id)
    {
        for (int i = 0; i < dataPlayer.listDroneInventory.Count; i++)
        {
            if (dataPlayer.listDroneInventory[i].id == id)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsThisPickUpUnlocked(int id)
    {
        for (int i = 0; i < dataPlayer.listPickUpInventory.Count; i++)
        {
            if (dataPlayer.listPickUpInventory[i].id == id)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region get Data Player
    /// <summary>
    /// Returns the stored inventory object itself, not a copy, so a caller's changes act on the
    /// profile directly; returns null when the id is absent.
    /// </summary>
    public DroneInventory GetDataDrone(int id)
    {
        for (int i = 0; i < dataPlayer.listDroneInventory.Count; i++)
        {
            if (dataPlayer.listDroneInventory[i].id == id)
            {
                return dataPlayer.listDroneInventory[i];
            }
        }

        return null;
    }

    public VehicleInventory GetDataVehicle(int id)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                return dataPlayer.listVehicleInventory[i];
            }
        }

        return null;
    }

    public PickupInventory GetDataPickUp(int id)
    {
        for (int i = 0; i < dataPlayer.listPickUpInventory.Count; i++)
        {
            if (dataPlayer.listPickUpInventory[i].id == id)
            {
                return dataPlayer.listPickUpInventory[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Unlike the other lookups this one does not stop early: it scans the whole list and returns
    /// the quantity of the last entry with this id, or 0 when there is none.
    /// </summary>
    public int GetQuantityJob(int id)
    {
        int quantity = 0;
        for (int i = 0; i < dataPlayer.listJobInventory.Count; i++)
        {
            if (dataPlayer.listJobInventory[i].id == id)
            {
                quantity = dataPlayer.listJobInventory[i].quantity;
            }
        }

        return quantity;
    }
    #endregion

    #region Get Info Data
    /// <summary>
    /// Only NAME is handled; any other type logs a message and returns the empty string.
    /// </summary>
    public string GetSimpleDataString(USER_DATA_SIMPLE id)
    {
        string result = string.Empty;

        switch (id)
        {
            case USER_DATA_SIMPLE.NAME:
                result = dataPlayer.nameUser;
                break;
            default:
                Debug.Log(" This type of base data not doing :" + id);
                break;
        }

        return result;
    }

    /// <summary>
    /// COIN and GOLD_COIN both return the coin balance. The INDEX_JOB cases read slots 0, 1 and 2
    /// of listCurrentIndexJob, so that list needs at least three entries. Unhandled types log a
    /// message and return 0.
    /// </summary>
    public long GetQuantitySimpleData(USER_DATA_SIMPLE id)
    {
        long result = 0;

        switch (id)
        {
            case USER_DATA_SIMPLE.COIN:
            case USER_DATA_SIMPLE.GOLD_COIN:
                result = dataPlayer.coin;
                break;
            case USER_DATA_SIMPLE.DIAMOND:
                result = dataPlayer.diamond;
                break;
            case USER_DATA_SIMPLE.FUEL:
                result = dataPlayer.fuel;
                break;
            case USER_DATA_SIMPLE.GOLD_CASH:
                result = dataPlayer.goldCash;
                break;
            case USER_DATA_SIMPLE.EXP:
                result = dataPlayer.exp;
                break;
            case USER_DATA_SIMPLE.MAX_FUEL:
                result = dataPlayer.fuelMax;
                break;
            case USER_DATA_SIMPLE.PLAYER_LEVEL:
                result = dataPlayer.level;
                break;
            case USER_DATA_SIMPLE.INDEX_JOB_ONE:
                result = dataPlayer.listCurrentIndexJob[0];
                break;
            case USER_DATA_SIMPLE.INDEX_JOB_TWO:
                result = dataPlayer.listCurrentIndexJob[1];
                break;
            case USER_DATA_SIMPLE.INDEX_JOB_THREE:
                result = dataPlayer.listCurrentIndexJob[2];
                break;
            default:
                Debug.Log(" This type of base data not doing :" + id);
                break;
        }

        return result;
    }
    #endregion

    #region Update Base Information Player
    /// <summary>
    /// The id is not checked against the vehicle inventory.
    /// </summary>
    public void SetIdSelectCar(int id)
    {
        dataPlayer.idVehicleSelect = id;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.ID_VEHICLE_SELECT, id);
    }

    public void UpdateAvatarIndex(int index)
    {
        dataPlayer.avatarIndex = index;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX, index);
    }

    /// <summary>
    /// Routes a gift to its updater. inputAmount is used only by the amount-based types; unlimited
    /// fuel, the drone gifts and the x2 coin pack ignore it. Each drone gift maps to a fixed drone
    /// id, which UpdateDrone unlocks if missing or raises by one rank if owned. Unlisted types do
    /// nothing.
    /// </summary>
    public void UpdateReward(TypeGift type, int inputAmount)
    {
        switch (type)
        {
            case TypeGift.COIN:
                UpdateCoin(inputAmount);
                break;
            case TypeGift.DIAMOND:
                UpdateDiamond(inputAmount);
                break;
            case TypeGift.FUEL:
                UpdateFuel(inputAmount);
                break;
            case TypeGift.EXP:
                UpdateExp(inputAmount);
                break;
            case TypeGift.GOLD_CASH:
                UpdateGoldCash(inputAmount);
                break;
            case TypeGift.MAX_FUEL:
                UpdateMaxFuel(inputAmount);
                break;
            case TypeGift.UNLIMITED_FUEL:
                UpdateUnlimitedEnergy();
                break;
            case TypeGift.DRONE_1:
                UpdateDrone(50);
                break;
            case TypeGift.DRONE_2:
                UpdateDrone(51);
                break;
            case TypeGift.DRONE_3:
                UpdateDrone(52);
                break;
            case TypeGift.DRONE_4:
                UpdateDrone(60);
                break;
            case TypeGift.DRONE_5:
                UpdateDrone(54);
                break;
            case TypeGift.DRONE_6:
                UpdateDrone(59);
                break;
            case TypeGift.X2_COIN:
                UpdateX2CoinPack();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds a signed amount. A negative value counts as spending, and its magnitude is reported to
    /// the piggy controller; for example, UpdateCoin(-300) lowers coin by 300 and reports 300. The
    /// balance is not checked against zero.
    /// </summary>
    public void UpdateCoin(long inputCoin)
    {
        dataPlayer.coin += inputCoin;
        Analystics.SetProperties(Analystics.U_COIN, dataPlayer.coin.ToString());
        PlayerPrefManager.SetDataUserSimpleLong(USER_DATA_SIMPLE.COIN, dataPlayer.coin);

        if (inputCoin < 0)
        {
            Singleton<PiggyController>.Instance.CollectPercentPiggy(TypeCollectPiggy.Coin, -inputCoin);
        }
    }

    /// <summary>
    /// Adds one watched daily video by default; ResetTimeWatchVideoDaily sets the count back to 0.
    /// </summary>
    public void UpdateTimeWatchVideoDailyToday(int amount = 1)
    {
        dataPlayer.timeWatchVideoDailyToday += amount;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.TIME_WATCH_VIDEO_DAILY_TODAY, dataPlayer.timeWatchVideoDailyToday);
    }

    public void ResetTimeWatchVideoDaily()
    {
        dataPlayer.timeWatchVideoDailyToday = 0;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.TIME_WATCH_VIDEO_DAILY_TODAY, dataPlayer.timeWatchVideoDailyToday);
    }

    /// <summary>
    /// Persists the active flag and then rolls the first mission immediately through
    /// SetUpNewMission.
    /// </summary>
    public void UpdateActiveMission()
    {
        dataPlayer.isActiveMission = true;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_ACTIVE_MISSION, 1);
        SetUpNewMission();
    }

    /// <summary>
    /// Only adds and persists the signed amount. Level-up is handled separately by
    /// UpdateLevelPlayer when an EXP notification arrives.
    /// </summary>
    public void UpdateExp(int inputExp)
    {
        dataPlayer.exp += inputExp;

        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.EXP, dataPlayer.exp);
    }

    public void UpdateTimeOpenChest(int amount)
    {
        dataPlayer.numberTimeOpenChest += amount;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.NUMBER_TIME_OPEN_CHEST, dataPlayer.numberTimeOpenChest);
    }

    /// <summary>
    /// Stores a mission index as given; SetUpNewMission supplies a random one.
    /// </summary>
    public void UpdateIndexMission(int newIndex)
    {
        dataPlayer.currentIndexMission = newIndex;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, newIndex);
    }

    /// <summary>
    /// Adds a signed bonus to the mission level and reports the new total as an analytics property
    /// before persisting it.
    /// </summary>
    public void UpdateLevelCurrentMission(int levelBonus)
    {
        var amountLevel = dataPlayer.currentMissionLevel;
        amountLevel += levelBonus;
        dataPlayer.currentMissionLevel = amountLevel;
        Analystics.SetProperties(Analystics.U_MISSION_LEVEL, amountLevel.ToString());
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL, amountLevel);
    }

    /// <summary>
    /// The current value is read only to be overwritten, so the net effect is mission level 0 in
    /// memory, analytics and preferences.
    /// </summary>
    public void ResetLevelCurrentMission()
    {
        var amountLevel = dataPlayer.currentMissionLevel;
        amountLevel = 0;
        dataPlayer.currentMissionLevel = amountLevel;
        Analystics.SetProperties(Analystics.U_MISSION_LEVEL, amountLevel.ToString());
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL, amountLevel);
    }

    /// <summary>
    /// Adds to the collected amount instead of replacing it; ResetCurrentMissionAmount sets it to
    /// 0.
    /// </summary>
    public void UpdateCurrentMissionAmount(int newAmount)
    {
        dataPlayer.currentMissionAmountCollection += newAmount;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED, dataPlayer.currentMissionAmountCollection);
    }

    public void ResetCurrentMissionAmount()
    {
        dataPlayer.currentMissionAmountCollection = 0;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED, dataPlayer.currentMissionAmountCollection);
    }

    /// <summary>
    /// Picks a random mission index, stores it, and clears the collected amount and mission level
    /// before OnMissionChange fires. Listeners therefore see the new mission with empty progress.
    /// </summary>
    public void SetUpNewMission()
    {
        var newIndex = DataController.instance.dataInput.GetRandomMissionIndex();
        UpdateIndexMission(newIndex);
        ResetCurrentMissionAmount();
        ResetLevelCurrentMission();
        EventGlobalManager.Instance.OnMissionChange();
    }

    /// <summary>
    /// Only the exact empty string is rejected; whitespace-only names are stored.
    /// </summary>
    public void UpdateUserName(string newName)
    {
        if (newName == string.Empty)
        {
            return;
        }

        dataPlayer.nameUser = newName;
        PlayerPrefManager.SetDataUserSimpleString(USER_DATA_SIMPLE.NAME, newName);
    }

    /// <summary>
    /// Adds a signed number of levels, logs the new level, sets the analytics property and persists
    /// it. No max-level check is done here; UpdateLevelPlayer checks before calling.
    /// </summary>
    public void UpdateLevel(int inputLevel)
    {
        dataPlayer.level += inputLevel;

        Analystics.LogUserLevelExp(dataPlayer.level);

        Analystics.SetProperties(Analystics.U_LEVEL, dataPlayer.level.ToString());

        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, dataPlayer.level);
    }

    /// <summary>
    /// Same pattern as UpdateCoin: spending is reported to the piggy controller as a positive
    /// amount. Example: UpdateDiamond(-20) lowers diamond by 20 and reports 20.
    /// </summary>
    public void UpdateDiamond(int inputDiamod)
    {
        dataPlayer.diamond += inputDiamod;
        Analystics.SetProperties(Analystics.U_GEM, dataPlayer.diamond.ToString());
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.DIAMOND, dataPlayer.diamond);

        if (inputDiamod < 0)
        {
            Singleton<PiggyController>.Instance.CollectPercentPiggy(TypeCollectPiggy.Diamod, -inputDiamod);
        }
    }

    /// <summary>
    /// Same pattern as UpdateCoin: negative amounts are reported to the piggy controller as
    /// GoldCash spending.
    /// </summary>
    public void UpdateGoldCash(int inputGold)
    {
        dataPlayer.goldCash += inputGold;
        Analystics.SetProperties(Analystics.U_GEAR, dataPlayer.goldCash.ToString());
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.GOLD_CASH, dataPlayer.goldCash);

        if (inputGold < 0)
        {
            Singleton<PiggyController>.Instance.CollectPercentPiggy(TypeCollectPiggy.GoldCash, -inputGold);
        }
    }

    /// <summary>
    /// Fuel is not capped at fuelMax or floored at zero here; negative amounts count as piggy
    /// spending.
    /// </summary>
    public void UpdateFuel(int inputFuel)
    {
        dataPlayer.fuel += inputFuel;

        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.FUEL, dataPlayer.fuel);

        if (inputFuel < 0)
        {
            Singleton<PiggyController>.Instance.CollectPercentPiggy(TypeCollectPiggy.Fuel, -inputFuel);
        }
    }

    /// <summary>
    /// Sets and persists the unlimited flag and also adds one fuel through UpdateFuel.
    /// </summary>
    public void UpdateUnlimitedEnergy()
    {
        dataPlayer.isUnlimitedEnergy = true;
        UpdateFuel(1);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY, 1);
    }

    /// <summary>
    /// Sets only the purchase flag; nothing in this class reads isBuyX2Coin.
    /// </summary>
    public void UpdateX2CoinPack()
    {
        dataPlayer.isBuyX2Coin = true;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_BUY_X2_COIN, 1);
    }

    /// <summary>
    /// Grants a fixed drone three rank steps in total. If the drone is not owned, unlocking counts
    /// as one step and rank rises by two; if owned, rank rises by three. UpdateRankDrone caps the
    /// result at the drone's maxRank. Example: a new drone with no saved rank unlocks at rank 1 and
    /// ends at 3, unless maxRank is lower.
    /// </summary>
    public void UpdateBoughtTimeVoyager()
    {
        var aguanaDronid = 55;
        var rankCanPlus = 3;

        if (this.IsThisDroneUnlocked(aguanaDronid) == false)
        {
            this.UnlockNewDrone(aguanaDronid);
            rankCanPlus -= 1;
        }

        this.UpdateRankDrone(aguanaDronid, rankCanPlus);

        dataPlayer.isBoughtTimeVoyagerPack = true;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_BOUGHT_TIME_VOYAGER_PACK, 1);
    }

    /// <summary>
    /// Sets only the purchase flag; the drones themselves are not granted here.
    /// </summary>
    public void UpdateBought3DronePack()
    {
        dataPlayer.isBought3DronePack = true;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_BOUGHT_3_DRONE, 1);
    }

    /// <summary>
    /// Raises the fuel cap by a signed amount; current fuel is unchanged.
    /// </summary>
    public void UpdateMaxFuel(int inputMaxFuel)
    {
        dataPlayer.fuelMax += inputMaxFuel;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.MAX_FUEL, dataPlayer.fuelMax);
    }

    /// <summary>
    /// Replaces the stored value rather than adding to it.
    /// </summary>
    public void UpdateRepInOneLevel(int inputScore)
    {
        dataPlayer.RepInOneLevel = inputScore;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_IN_ONE_LEVEL, dataPlayer.RepInOneLevel);
    }

    /// <summary>
    /// Replaces RepMax outright; UpdateLevelBoss and several migrations set it back to 0.
    /// </summary>
    public void UpdateRepMax(int inputScore)
    {
        dataPlayer.RepMax = inputScore;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, dataPlayer.RepMax);
    }

    /// <summary>
    /// Advances to the next boss level and clears RepMax in memory and preferences. levelBoss is
    /// incremented before levelBossData is reloaded, so the boss data always matches the new level.
    /// </summary>
    public void UpdateLevelBoss()
    {
        dataPlayer.levelBoss++;
        dataPlayer.RepMax = 0;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, 0);
        Analystics.LogUnlockZone(dataPlayer.levelBoss);
        Analystics.SetProperties(Analystics.U_ZONE, dataPlayer.levelBoss.ToString());
        this.levelBossData = DataController.instance.dataInput.GetLevelBossData(dataPlayer.levelBoss);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, dataPlayer.levelBoss);
    }

    /// <summary>
    /// Called from InitDataDayPlay once per new calendar date.
    /// </summary>
    public void UpdateDayPlayGame()
    {
        dataPlayer.dayPlayGame++;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.DAY_PLAY_GAME, dataPlayer.dayPlayGame);
    }

    /// <summary>
    /// Stores the latest session length as given.
    /// </summary>
    public void UpdateSessionTimeLatest(int sessionTimeLatest)
    {
        dataPlayer.sessionTimeLatest = sessionTimeLatest;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.TIME_SESSION_LATEST, dataPlayer.sessionTimeLatest);
    }

    /// <summary>
    /// Records ownership in preferences first, then builds the inventory entry from saved values.
    /// Armor and machine gun levels default to 1; the side gun, advance gun and gun set use the
    /// getters' own defaults. The skin array has one slot per entry in the vehicle's
    /// listQuantityGemUnlockSkin.
    /// </summary>
    public void UnlockACar(int id)
    {
        PlayerPrefManager.SetQuantityVehicle(id, 1);

        // HASH_ID_VEHICLE maps a vehicle id to its index in listDataVehicle; the lookup fails for
        // an id it lacks.
        var index = DataConfig.HASH_ID_VEHICLE[id];
        ShopDataVehicle vehicleData = DataController.dataInput.listDataVehicle[index];

        VehicleInventory vehicleInventory = new VehicleInventory(vehicleData.listQuantityGemUnlockSkin.Length);
        vehicleInventory.quantity += 1;
        vehicleInventory.id = id;
        vehicleInventory.levelAmor = PlayerPrefManager.GetLevelArmorVehicle(id, 1);
        vehicleInventory.baseLevelMachineGun = PlayerPrefManager.GetLevelMachineGunVehicle(id, 1);
        vehicleInventory.baseLevelSideGun = PlayerPrefManager.GetLevelExtraGunVehicle(id);
        vehicleInventory.baseLevelAdvanceGun = PlayerPrefManager.GetLevelAdvanceGunVehicle(id);
        vehicleInventory.indexGunAdvance = (IndexGunSet)PlayerPrefManager.GetIndexGunSetVehicle(id);

        // Skin 0 is marked unlocked before the states are read, so a newly unlocked car always has
        // its first skin available.
        PlayerPrefManager.SetUnlockStateSkin(id, 0);
        vehicleInventory.currentSkin = PlayerPrefManager.GetCurrentSkin(id);

        for (int i = 0; i < vehicleInventory.listStateUnlockSkin.Length; i++)
        {
            vehicleInventory.listStateUnlockSkin[i] = PlayerPrefManager.GetUnlockStateSkin(id, i);
        }

        // Appended without a duplicate check, so unlocking an owned id adds a second entry.
        dataPlayer.listVehicleInventory.Add(vehicleInventory);
    }

    public void UpdateSensitivity(float inputSensitivity)
    {
        dataPlayer.sensitivity = inputSensitivity;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.SENSITIVITY, dataPlayer.sensitivity);
    }

    /// <summary>
    /// Sets an absolute value. UpdateLevelPlayer passes the incremented count, or 0 after a
    /// level-up.
    /// </summary>
    public void UpdateNumberPlayWithLevelExp(int value)
    {
        dataPlayer.numberPlayWithLevelExp = value;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_IN_THIS_LEVEL_EXP, dataPlayer.numberPlayWithLevelExp);
    }

    /// <summary>
    /// Counts plays toward the next rewarded ad; ResetTimePlayAds sets it back to 0.
    /// </summary>
    public void UpdateTimePlayToAdsPlay()
    {
        dataPlayer.countTimePlayToPlayAds++;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_ADS_REWARD, dataPlayer.countTimePlayToPlayAds);
    }

    public void ResetTimePlayAds()
    {
        dataPlayer.countTimePlayToPlayAds = 0;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_ADS_REWARD, dataPlayer.countTimePlayToPlayAds);
    }

    /// <summary>
    /// Stores the watch box data index as given.
    /// </summary>
    public void SetCurrentIndexDataWatchBox(int currentIndex)
    {
        dataPlayer.currentIndexDataWatchBox = currentIndex;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_WATCHBOX_DATA, currentIndex);
    }
    #endregion

    #region Avatar
    /// <summary>
    /// Same linear search as the other ownership checks, over avatars.
    /// </summary>
    public bool IsThisAvatarUnlocked(int id)
    {
        for (int i = 0; i < dataPlayer.listAvatarInventory.Count; i++)
        {
            if (dataPlayer.listAvatarInventory[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Appends without checking ownership and records quantity 1 in preferences.
    /// </summary>
    public void UnlockAvatar(int id)
    {
        DataInventoryAvatar dataInventory = new DataInventoryAvatar();
        dataInventory.quantity += 1;
        dataInventory.id = id;

        dataPlayer.listAvatarInventory.Add(dataInventory);

        PlayerPrefManager.SetQuantityAvatar(id, 1);
    }
    #endregion

    #region Update Upgrade
    /// <summary>
    /// Like the other vehicle upgrade methods, walks the whole list without returning early. Every
    /// entry with this id gets the bonus and is persisted; an unowned id changes nothing.
    /// </summary>
    public void UpdateLevelArmorVehicle(int id, int levelBonus)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].levelAmor += levelBonus;
                PlayerPrefManager.SetLevelArmorVehicle(id, dataPlayer.listVehicleInventory[i].levelAmor);
            }
        }
    }

    public void UpdateLevelMachineGunVehicle(int id, int levelBonus)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].baseLevelMachineGun += levelBonus;
                PlayerPrefManager.SetLevelMachineGunVehicle(id, dataPlayer.listVehicleInventory[i].baseLevelMachineGun);
            }
        }
    }

    public void UpdateLevelExtraGunVehicle(int id, int levelBonus)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].baseLevelSideGun += levelBonus;
                PlayerPrefManager.SetLevelExtraGunVehicle(id, dataPlayer.listVehicleInventory[i].baseLevelSideGun);
            }
        }
    }

    public void UpdateLevelAdvanceGunVehicle(int id, int levelBonus)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].baseLevelAdvanceGun += levelBonus;
                PlayerPrefManager.SetLevelAdvanceGunVehicle(id, dataPlayer.listVehicleInventory[i].baseLevelAdvanceGun);
            }
        }
    }

    /// <summary>
    /// Sets the advance gun set for each matching vehicle and persists the enum as its integer
    /// value.
    /// </summary>
    public void UpdateIndexGunSet(int id, IndexGunSet indexGun)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].indexGunAdvance = indexGun;
                PlayerPrefManager.SetIndexGunSetVehicle(id, (int)dataPlayer.listVehicleInventory[i].indexGunAdvance);
            }
        }
    }

    /// <summary>
    /// index must be within listStateUnlockSkin, otherwise the array write throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void UpdateUnlockSkin(int id, int index)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].listStateUnlockSkin[index] = true;
                PlayerPrefManager.SetUnlockStateSkin(id, index);
            }
        }
    }

    /// <summary>
    /// The skin index is stored without checking that the skin is unlocked.
    /// </summary>
    public void UpdateCurrentSkin(int id, int index)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].currentSkin = index;
                PlayerPrefManager.SetCurrentSkin(id, index);
            }
        }
    }

    /// <summary>
    /// Checks ownership through DataController.instance.UserProfile. An unowned drone is unlocked;
    /// an owned one gains one rank through the default bonus.
    /// </summary>
    public void UpdateDrone(int idDrone)
    {
        if (DataController.instance.UserProfile.IsThisDroneUnlocked(idDrone) == false)
        {
            UnlockNewDrone(idDrone);
        }
        else
        {
            UpdateRankDrone(idDrone);
        }
    }

    /// <summary>
    /// Level and rank are read from preferences with a default of 1, so a drone unlocked again
    /// keeps any saved progress. Appended without a duplicate check.
    /// </summary>
    public void UnlockNewDrone(int id)
    {
        DroneInventory dataInventory = new DroneInventory();
        dataInventory.quantity += 1;
        dataInventory.id = id;
        dataInventory.level = PlayerPrefManager.GetLevelDrone(id, 1);
        dataInventory.rankMax = PlayerPrefManager.GetRankDrone(id, 1);

        dataPlayer.listDroneInventory.Add(dataInventory);

        PlayerPrefManager.SetQuantityDrone(id, 1);
    }

    /// <summary>
    /// Unlike the vehicle upgrades, stops at the first matching drone.
    /// </summary>
    public void UpdateLevelDrone(int id, int levelBonus = 1)
    {
        for (int i = 0; i < dataPlayer.listDroneInventory.Count; i++)
        {
            if (dataPlayer.listDroneInventory[i].id == id)
            {
                dataPlayer.listDroneInventory[i].level += levelBonus;
                PlayerPrefManager.SetLevelDrone(id, dataPlayer.listDroneInventory[i].level);

                return;
            }
        }
    }

    /// <summary>
    /// Adds the bonus, then caps it at the maxRank of the drone's configuration, found through
    /// HASH_ID_DRONE. Example: rankMax 4 plus a bonus of 3 with maxRank 5 stores 5. Only the upper
    /// bound is enforced, and an unowned id does nothing.
    /// </summary>
    public void UpdateRankDrone(int id, int rankBonus = 1)
    {
        for (int i = 0; i < dataPlayer.listDroneInventory.Count; i++)
        {
            if (dataPlayer.listDroneInventory[i].id == id)
            {
                // DroneInventory entries are references, so assigning drone.rankMax updates the
                // entry held in the list.
                var drone = dataPlayer.listDroneInventory[i];

                var rank = drone.rankMax;
                rank += rankBonus;

                int idHash = DataConfig.HASH_ID_DRONE[id];
                var maxRank = DataController.dataInput.listDataDrone[idHash].maxRank;

                if (rank > maxRank)
                {
                    rank = maxRank;
                }

                drone.rankMax = rank;
                PlayerPrefManager.SetRankDrone(id, rank);

                return;
            }
        }
    }

    /// <summary>
    /// Stops at the first matching pickup; an unowned id changes nothing.
    /// </summary>
    public void UpdateLevelPickUp(int id, int levelBonus = 1)
    {
        for (int i = 0; i < dataPlayer.listPickUpInventory.Count; i++)
        {
            if (dataPlayer.listPickUpInventory[i].id == id)
            {
                dataPlayer.listPickUpInventory[i].level += levelBonus;
                PlayerPrefManager.SetLevelPickUP(id, dataPlayer.listPickUpInventory[i].level);

                return;
            }
        }
    }

    /// <summary>
    /// The level comes from preferences with a default of 1; quantity 1 is recorded. No duplicate
    /// check is made.
    /// </summary>
    public void UnlockPickUp(int id)
    {
        PickupInventory dataInventory = new PickupInventory();
        dataInventory.quantity += 1;
        dataInventory.id = id;
        dataInventory.level = PlayerPrefManager.GetLevelPickUp(id, 1);

        dataPlayer.listPickUpInventory.Add(dataInventory);

        PlayerPrefManager.SetQuantityPickUp(id, 1);
    }

    /// <summary>
    /// Counts only for ids enabled in canUpdateQuantityJoy; all others return silently. An existing
    /// entry gains the signed bonus, and a missing one is created holding the bonus.
    /// UpdateDataIndexJob passes a negative bonus to zero a count.
    /// </summary>
    public void UpdateQuantityJob(int id, int quantityBonus)
    {
        if (!CanUpdateQuantilyJob(id))
        {
            return;
        }

        for (int i = 0; i < dataPlayer.listJobInventory.Count; i++)
        {
            if (dataPlayer.listJobInventory[i].id == id)
            {
                dataPlayer.listJobInventory[i].quantity += quantityBonus;
                PlayerPrefManager.SetQuantityJob(id, dataPlayer.listJobInventory[i].quantity);

                return;
            }
        }

        //add new job
        AddJob(id, quantityBonus);
    }

    /// <summary>
    /// Sets quantity directly, unlike the += used on existing entries.
    /// </summary>
    private void AddJob(int id, int quantity)
    {
        JobInventory dataInventory = new JobInventory();
        dataInventory.quantity = quantity;
        dataInventory.id = id;

        dataPlayer.listJobInventory.Add(dataInventory);

        PlayerPrefManager.SetQuantityJob(id, dataInventory.quantity);
    }

    /// <summary>
    /// Same behavior as UpdateQuantityJob(id, 1).
    /// </summary>
    public void UpdateQuantityJob(int id)
    {
        if (!CanUpdateQuantilyJob(id))
        {
            return;
        }

        for (int i = 0; i < dataPlayer.listJobInventory.Count; i++)
        {
            if (dataPlayer.listJobInventory[i].id == id)
            {
                dataPlayer.listJobInventory[i].quantity += 1;
                PlayerPrefManager.SetQuantityJob(id, dataPlayer.listJobInventory[i].quantity);

                return;
            }
        }

        //add new job
        AddJob(id, 1);
    }

    /// <summary>
    /// True only when the key exists and its value is true; a missing key returns false instead of
    /// throwing.
    /// </summary>
    public bool CanUpdateQuantilyJob(int id)
    {
        if (canUpdateQuantityJoy.ContainsKey(id) && canUpdateQuantityJoy[id])
        {
            return true;
        }

        return false;
    }
    #endregion

    #region update Rival Data
    /// <summary>
    /// Persists each rival at its list position, then the rival count, and finally stores the
    /// caller's list object itself as dataPlayer.listRivalData.
    /// </summary>
    public void UpdateRivalData(List<RivalData> listRivalData)
    {
        for (int i = 0; i < listRivalData.Count; i++)
        {
            PlayerPrefManager.SetRivalName(i, listRivalData[i].Name);
            PlayerPrefManager.SetRivalScore(i, listRivalData[i].Score);
            PlayerPrefManager.SetRivalIdSprite(i, listRivalData[i].IdSprite);
            PlayerPrefManager.SetRivalPlayed(i, listRivalData[i].played);
            PlayerPrefManager.SetRivalBoss(i, listRivalData[i].IsBoss);
            PlayerPrefManager.SetRivalScoreChange(i, listRivalData[i].ScoreChange);
        }
        PlayerPrefManager.SetNumberRival(listRivalData.Count);

        dataPlayer.listRivalData = listRivalData;
    }

    /// <summary>
    /// Persists a single rival slot only; dataPlayer.listRivalData and the stored rival count are
    /// not changed here.
    /// </summary>
    public void UpdateRivalData(RivalData rivalData, int index)
    {
        PlayerPrefManager.SetRivalName(index, rivalData.Name);
        PlayerPrefManager.SetRivalScore(index, rivalData.Score);
        PlayerPrefManager.SetRivalIdSprite(index, rivalData.IdSprite);
        PlayerPrefManager.SetRivalPlayed(index, rivalData.played);
        PlayerPrefManager.SetRivalBoss(index, rivalData.IsBoss);
        PlayerPrefManager.SetRivalScoreChange(index, rivalData.ScoreChange);
    }
    #endregion

    #region Job Update
    /// <summary>
    /// Moves the current job (indexJob) into slot index of the three job slots; only slots 0 to 2
    /// are persisted. It then advances indexJob to the next job whose canEnable is true. Example:
    /// with 10 jobs, indexJob 4, job 5 disabled and job 6 enabled, the new current job is 6. At or
    /// past the last index the search restarts from 0.
    /// </summary>
    public void UpdateDataIndexJob(int index)
    {
        int indexJobCurrent = dataPlayer.indexJob;

        // Update
        dataPlayer.listCurrentIndexJob[index] = indexJobCurrent;
        switch (index)
        {
            case 0:
                PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_ONE, indexJobCurrent);
                break;
            case 1:
                PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_TWO, indexJobCurrent);
                break;
            case 2:
                PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_THREE, indexJobCurrent);
                break;
            default:
                break;
        }

        // Update data Current new
        List<DataJob> listDataJob = DataController.dataInput.listJobs;

        // If no enabled job is found in the scanned range, indexJobCurrent keeps its previous
        // value.
        if (indexJobCurrent >= DataController.dataInput.listJobs.Count - 1)
        {
            for (int i = 0; i < listDataJob.Count; i++)
            {
                if (!listDataJob[i].canEnable)
                {
                    continue;
                }
                indexJobCurrent = i;
                break;
            }
        }
        else
        {
            for (int i = indexJobCurrent + 1; i < listDataJob.Count; i++)
            {
                if (!listDataJob[i].canEnable)
                {
                    continue;
                }
                indexJobCurrent = i;
                break;
            }
        }

        // Zeroes the new job target's count by adding the negative of its quantity. This passes
        // through UpdateQuantityJob's gate, so it has effect only if that target already has an
        // enabled key in canUpdateQuantityJoy.
        var dataJob = listDataJob[indexJobCurrent];
        var quantityBonus = GetQuantityJob((int)dataJob.targetJob);
        this.UpdateQuantityJob((int)dataJob.targetJob, -quantityBonus);

        dataPlayer.indexJob = indexJobCurrent;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_JOB, indexJobCurrent);
        // Adds the target of the job now in the slot; earlier keys remain because
        // InitDictionaryListJob never removes any.
        InitDictionaryListJob();
    }
    #endregion

    #region Load Data
    /// <summary>
    /// On first launch, seeds preferences and marks every update flag as applied. Otherwise each
    /// pending migration runs once, in this fixed order, and its flag is marked right after it
    /// runs. In both cases DataPlayer.LoadData then reads preferences into the profile that
    /// dataPlayer returns.
    /// </summary>
    private void LoadData()
    {
        if (IsFirstTimePlayGame())
        {
            SetUpDataFirstTime();
            MarkAsNotFirstTime();
        }
        else
        {
            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[0]))
            {
                Version1_4();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[0]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[1]))
            {
                Version1_6();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[1]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[2]))
            {
                Version1_7();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[2]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[3]))
            {
                Version1_8();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[3]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[4]))
            {
                Version1_8_2();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[4]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[5]))
            {
                Version13();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[5]);
            }
            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[7]))
            {
                VersionCode16();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[7]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[8]))
            {
                VersionCode14();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[8]);
            }
            // This flag runs AddNewMap followed by the base avatar grant; a later flag runs
            // AddNewMap again.
            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[9]))
            {
                AddNewMap();
                CheckVersion27();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[9]);
            }
            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[10]))
            {
                VersionCode28();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[10]);
            }
            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[11]))
            {
                VersionCode29();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[11]);
            }
            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[12]))
            {
                AddNewMap();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[12]);
            }
        }

        // The migrations above write mostly to preferences, which is why they must run before this
        // read.
        dataPlayer.LoadData(DataController.dataInput);

        // When the tutorial is at step 1 and ResultCollection has no pending result, the tutorial
        // profile is dropped right after loading.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1 && !ResultCollection.Instance.isHasResult)
        {
            RemoveDataFake();
        }
    }

    /// <summary>
    /// Switches dataPlayer to the tutorial profile and fills it. From then on the mutators change
    /// dataFullUpgrade in memory, while their preference writes still go to the shared store.
    /// </summary>
    public void SetUpDataFake()
    {
        isLoadFakeData = true;
        dataFullUpgrade.LoadFakeDataTutorial(DataController.dataInput);
    }

    /// <summary>
    /// The boss lookup reads dataReal explicitly, so it gets the real boss level while the flag is
    /// still true. Rivals are then rerolled and the spawner reset before dataPlayer switches back.
    /// </summary>
    public void RemoveDataFake()
    {
        levelBossData = DataController.instance.dataInput.GetLevelBossData(dataReal.levelBoss);
        RivalManager.Instance.RandomRival();
        RivalSpawner.Instance.ResetData();
        isLoadFakeData = false;
    }

    /// <summary>
    /// Writes the starting profile straight into preferences: level 1, 6 fuel, job slots 1, 2 and
    /// 3, current job 4, boss level 0, sensitivity 1.5 and name ROOKIE. dataPlayer is not touched
    /// here, because DataPlayer.LoadData reads these keys afterwards.
    /// </summary>
    private void SetUpDataFirstTime()
    {
        PlayerPrefManager.SetVersionInstallGame(Application.version);
        PlayerPrefManager.SetDayInstallGame();

        PlayerPrefManager.SetDataUserSimpleLong(USER_DATA_SIMPLE.COIN, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.DIAMOND, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.GOLD_CASH, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, 1);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.EXP, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.FUEL, 6);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.MAX_FUEL, DataConfig.START_MAX_FUEL);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_ONE, 1);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_TWO, 2);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_THREE, 3);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_JOB, 4);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.SENSITIVITY, 1.5f);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX, -1);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, 0);
        PlayerPrefManager.SetDataUserSimpleString(USER_DATA_SIMPLE.NAME, "ROOKIE");

        // Grants vehicle 10 with skin 0 unlocked and selected.
        PlayerPrefManager.SetQuantityVehicle(10, 1);
        PlayerPrefManager.SetUnlockStateSkin(10, 0);
        PlayerPrefManager.SetCurrentSkin(10, 0);


        //Unlock All Data Gun Set Free
        for (int i = 0; i < DataController.dataInput.listDataGunSet.Count; i++)
        {
            // Every gun set priced at zero or fewer diamonds is granted.
            if (DataController.dataInput.listDataGunSet[i].priceDiamond <= 0)
            {
                PlayerPrefManager.SetQuantityGunSet(DataController.dataInput.listDataGunSet[i].id, 1);
            }
        }

        //Mine & Lazer 
        PlayerPrefManager.SetQuantityPickUp(105, 1);
        PlayerPrefManager.SetQuantityPickUp(104, 1);
        PlayerPrefManager.SetQuantityPickUp(103, 1);
        //Yellow Ornge Green List
        PlayerPrefManager.SetQuantityPickUp(101, 1);
        PlayerPrefManager.SetQuantityPickUp(100, 1);
        // This pickup is written with quantity 0, unlike the ones above, which get 1.
        PlayerPrefManager.SetQuantityPickUp((int)IdPickUp.FEVER_1, 0);

        //Mission
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, -1);

        //Base Avatar
        for (int i = 0; i < DataController.dataInput.listDataAvatar.Count; i++)
        {
            ShopDataAvatar dataAvatar = DataController.dataInput.listDataAvatar[i];
            // Only avatars flagged isBaseAvatar are granted.
            if (!dataAvatar.isBaseAvatar)
            {
                continue;
            }
            

            PlayerPrefManager.SetQuantityAvatar(dataAvatar.id, 1);
        }

        // Rolls rivals last, after all starting keys have been written.
        RivalManager.Instance.RandomRival();
    }

    /// <summary>
    /// Copies a positive coin value read through the int getter into the long setter; zero or
    /// negative values write nothing.
    /// </summary>
    private void Version1_4()
    {
        //Update coin like long
        int coin = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.COIN, 0);
        if (coin > 0)
        {
            PlayerPrefManager.SetDataUserSimpleLong(USER_DATA_SIMPLE.COIN, coin);
        }
    }

    /// <summary>
    /// Rolls a new rival list, then marks as played each rival in dataPlayer.listRivalData whose
    /// score is below RepMax.
    /// </summary>
    private void Version1_6()
    {
        RivalManager.Instance.RandomRival();

        for (int i = 0; i < dataPlayer.listRivalData.Count; i++)
        {
            if (dataPlayer.listRivalData[i].Score < dataPlayer.RepMax)
            {
                dataPlayer.listRivalData[i].played = true;
            }
        }
    }
    private void Version1_7()
    {
        // Rounds the stored level down to a multiple of ten. Example: level 37 becomes 30, and the
        // loop marks 10, 20 and 30; a level below 10 marks none.
        int indexLevelReach = (PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, 0) / 10) * 10;

        for (int i = 10; i <= indexLevelReach; i += 10)
        {
            PlayerPrefManager.MarkLogedPassLevelExp(i);
        }
        // Also writes the install day again.
        PlayerPrefManager.SetDayInstallGame();
    }

    /// <summary>
    /// Remaps the stored avatar index through a fixed table; values outside 0 to 17 pass through
    /// the switch unchanged. Afterwards, if the stored index is at or beyond the length of
    /// listAvatarRival, the avatar is reset to 0.
    /// </summary>
    private void Version1_8()
    {
        int currentIndexUpdate = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX, 0);

        switch (currentIndexUpdate)
        {
            case 0:
                UpdateAvatarIndex(0);
                break;
            case 1:
                UpdateAvatarIndex(8);
                break;
            case 2:
                UpdateAvatarIndex(9);
                break;
            case 3:
                UpdateAvatarIndex(10);
                break;
            case 4:
                UpdateAvatarIndex(11);
                break;
            case 5:
                UpdateAvatarIndex(7);
                break;
            case 6:
                UpdateAvatarIndex(16);
                break;
            case 7:
                UpdateAvatarIndex(5);
                break;
            case 8:
                UpdateAvatarIndex(2);
                break;
            case 9:
                UpdateAvatarIndex(17);
                break;
            case 10:
                UpdateAvatarIndex(12);
                break;
            case 11:
                UpdateAvatarIndex(13);
                break;
            case 12:
                UpdateAvatarIndex(6);
                break;
            case 13:
                UpdateAvatarIndex(14);
                break;
            case 14:
                UpdateAvatarIndex(3);
                break;
            case 15:
                UpdateAvatarIndex(1);
                break;
            case 16:
                UpdateAvatarIndex(15);
                break;
            case 17:
                UpdateAvatarIndex(4);
                break;
        }


        if (currentIndexUpdate >= DataController.dataResource.listAvatarRival.Length)
        {
            UpdateAvatarIndex(0);
        }
    }

    /// <summary>
    /// Sets the mission index to -1 and stores rival 0's score (default 0) as the boss score for
    /// the saved boss level. It then schedules CheckMission 0.2 seconds later, when LoadData has
    /// already filled dataPlayer.
    /// </summary>
    private void Version1_8_2()
    {
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, -1);
        PlayerPrefManager.SetScoreBoss(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, 0), PlayerPrefManager.GetRivalScore(0, 0));

        // Invoke looks the method up by its string name, so renaming CheckMission breaks this call
        // silently.
        Invoke("CheckMission", 0.2f);
    }

    private void CheckMission()
    {
        // Activates missions once the level reaches LEVEL_START_MISSION, but only if they are not
        // already active.
        if (dataPlayer.level >= DataConfig.LEVEL_START_MISSION && dataPlayer.isActiveMission == false)
        {
            UpdateActiveMission();
        }
    }

    private void Version13()
    {
        // Overwrites the stored install version with the running application version.
        PlayerPrefManager.SetVersionInstallGame(Application.version);
    }

    /// <summary>
    /// Applies only to players with an active mission. It sets the mission index, mission level and
    /// collected amount to 0.
    /// </summary>
    private void VersionCode14()
    {
        if (PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_ACTIVE_MISSION, 0) == 0)
        {
            return;
        }

        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED, 0);

    }


    /// <summary>
    /// Clears RepMax and rolls a new rival list.
    /// </summary>
    private void VersionCode16()
    {
        //new rival
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, 0);
        RivalManager.Instance.RandomRival();
    }

    /// <summary>
    /// If any stored rival is a boss, the current map is left as it is. Otherwise the method rolls
    /// new rivals, clears RepMax, and sets the boss score for the saved boss level from rival 0's
    /// score, read after the reroll.
    /// </summary>
    private void AddNewMap()
    {
        int numberRival = PlayerPrefManager.GetNumberRival();
        //Check is complete map
        bool isComplete = false;
        for (int i = 0; i < numberRival; i++)
        {
            if (PlayerPrefManager.IsRivaBoss(i))
            {
                isComplete = true;
                break;
            }
        }
        if (isComplete == false)
        {
            RivalManager.Instance.RandomRival();
            PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, 0);
            PlayerPrefManager.SetScoreBoss(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, 0), PlayerPrefManager.GetRivalScore(0, 0));
        }
    }

    /// <summary>
    /// Grants the base avatars in the same way as a first install.
    /// </summary>
    private void CheckVersion27()
    {
        //Base Avatar
        for (int i = 0; i < DataController.dataInput.listDataAvatar.Count; i++)
        {
            ShopDataAvatar dataAvatar = DataController.dataInput.listDataAvatar[i];
            if (!dataAvatar.isBaseAvatar)
            {
                continue;
            }

            PlayerPrefManager.SetQuantityAvatar(dataAvatar.id, 1);
        }
    }

    /// <summary>
    /// Grants free gun sets as on first install, then clears RepMax, rolls rivals and sets the boss
    /// score from rival 0 after the reroll.
    /// </summary>
    private void VersionCode28()
    {
        //Unlock All Data Gun Set Free
        for (int i = 0; i < DataController.dataInput.listDataGunSet.Count; i++)
        {
            if (DataController.dataInput.listDataGunSet[i].priceDiamond <= 0)
            {
                PlayerPrefManager.SetQuantityGunSet(DataController.dataInput.listDataGunSet[i].id, 1);
            }
        }

        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, 0);
        RivalManager.Instance.RandomRival();
        PlayerPrefManager.SetScoreBoss(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, 0), PlayerPrefManager.GetRivalScore(0, 0));
    }

    private void VersionCode29()
    {
        // Marks skin 0 unlocked for every configured vehicle, owned or not.
        for (int i = 0; i < DataController.dataInput.listDataVehicle.Count; i++)
        {
            var id = DataController.dataInput.listDataVehicle[i].id;
            PlayerPrefManager.SetUnlockStateSkin(id, 0);
        }
    }
    #endregion

    /// <summary>
    /// Signature for OnLevelUp: no parameters and no return value.
    /// </summary>
    public delegate void SingleMethod();
}
