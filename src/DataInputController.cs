/*
 * A ScriptableObject asset holding shop, progression, mission and in-game speed data, with helpers
 * that pick entries by the player's state. The lookup helpers read DataController.instance or
 * MainMenuTutorialManager, so they need the runtime singleton and the tutorial state. During the
 * tutorial they return dedicated vehicle and boss files. OnValidate runs a fixed chain of checks
 * that only log through Debug.LogError and change nothing, and each check is virtual so a subclass
 * can replace it.
 */
using Data.DX;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CreateAssetMenu adds a DataShop/DataInputController entry to the editor's asset creation menu,
/// named DataInputController.asset by default.
/// </summary>
[CreateAssetMenu(menuName = "DataShop/DataInputController", fileName = "DataInputController.asset")]
public class DataInputController : ScriptableObject
{
    #region Vehicle
    [Header("Vehicle")]
    public DataUpdateVehicle dataUpdateVehicle;
    public ShopDataVehicle dataVehicleTutorial;
    public List<ShopDataVehicle> listDataVehicle;
    public List<ShopDataGunSet> listDataGunSet;
    #endregion
    #region Drone

    [Header("Drone")]
    public List<ShopDataDrone> listDataDrone;

    #endregion
    #region Pick up
    [Header("PickUp")]
    public List<ShopDataPickUp> listDataPickUp;
    #endregion
    #region Shop
    [Header("IAP")]
    public List<ShopDataBigPack> listBigPacks;
    public List<ShopDataMiniPack> listMiniPacks;
    public List<ShopDataSpecialPack> listSpecialPacks;
    public List<ShopDataMiddlePack> listMiddlePacks;
    public List<ShopDataAvatar> listDataAvatar;
    public List<WatchBoxData> listWatchBoxData;
    #endregion
    #region Piggy Bank
    [Header("Piggy")]
    public List<DataPiggyBank> listPiggyBanks;
    #endregion
    #region Job
    [Header("======Job Data========")]
    public List<JobBase> listJobBase;
    public List<DataJob> listJobs;
    #endregion
    #region Mission
    [Header("======Mission========")]
    public List<ShopDataMission> listDataMissions;
    #endregion
    #region Exp - levelboss
    [Header("=====LeveGame========")]
    public List<UserExp> listUserExps;
    public LevelBossData levelBossTut1;
    public List<LevelBossData> listLevelBoss;
    #endregion
    #region Video Reward
    [Header("Video Reward")]
    public List<DataVideoReward> listDataReward;
    public List<DataVideoReward> listRewardDaily;

    #endregion
    #region Notification
    [Header("Notify")]
    public NotifyDictionary listDataNotifies;
    #endregion
    #region Item Block
    [Header("Data Block")]
    public DataBlockDictionary listDataBlocks;
    #endregion
    #region DailyLogin
    [Header("Daily Login")]
    public DataDailyLogin dailyGifts;
    #endregion
    #region Music And Sound
    public SongData[] listSongDatas;
    #endregion
    #region Special item
    public BonusFuelData bonnusFuel;
    #endregion
    #region List gme gem to play coniues
    public List<int> listGemBuyToPlayContinues;
    #endregion
    #region Spped

    [Header("Speed In Game")]
    public float speedRoad;
    public float gameSpeedWithNitro;
    public float speedWithDroneFreeze;

    public float timeStartGame;
    #endregion
    #region Bonus Level
    [Header("Bonus level Temp")]
    public DataResourceFever[] dataTempestLevel;
    #endregion
    public int GetAmountNeedMisionItemCollection()
    {
        // DataController.instance must exist with UserProfile set before this is called.
        DataPlayer playerData = DataController.instance.UserProfile.dataPlayer;
        int currentIndexMission = playerData.currentIndexMission;
        int currentMissionLevel = playerData.currentMissionLevel;

        ShopDataMission shopDataMission = listDataMissions[currentIndexMission];
        // A mission level at or past the end of that mission's list returns -1, e.g. level 4 on a
        // list of 4.
        if (currentMissionLevel >= shopDataMission.listData.Count)
        {
            return -1;
        }
        MissionData missionData = shopDataMission.listData[currentMissionLevel];
        return missionData.amountCollection;
    }

    /// <summary>
    /// Picks uniformly among missions whose Available flag is set, using Random.Range with an
    /// exclusive upper bound. At least one mission must be available.
    /// </summary>
    public int GetRandomMissionIndex()
    {
        List<int> listIndexAvailable = new List<int>();

        for (int i = 0; i < listDataMissions.Count; i++)
        {
            if (!listDataMissions[i].Available)
                continue;

            listIndexAvailable.Add(i);
        }
        return listIndexAvailable[Random.Range(0, listIndexAvailable.Count)];
    }
    public ShopDataVehicle GetShopDataVehicle(int currentVehicle)
    {
        // At step 1 of the first-time tutorial the tutorial vehicle is returned, whatever index is
        // passed.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1)
        {
            return dataVehicleTutorial;
        }

        return listDataVehicle[currentVehicle];
    }

    public LevelBossData GetLevelBossData(int levelBoss)
    {
        LevelBossData file;

        // Tutorial step 0 returns levelBossTut1 whatever level is asked for. Otherwise a null slot
        // in listLevelBoss falls back to the first entry.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 0)
        {
            file = levelBossTut1;
        }
        else
        {
            file = listLevelBoss[levelBoss];
            if (file == null)
            {
                file = listLevelBoss[0];
            }
        }

        return file;
    }

    /// <summary>
    /// Unity calls OnValidate in the editor when the asset is loaded or edited in the inspector.
    /// The checks run in this order and only log.
    /// </summary>
    public virtual void OnValidate()
    {
        OnValidateNullPointer();
        OnValidateDataVehicle();
        OnValidatePickUp();
        OnValidateJobBase();
        OnValidateMission();
    }

    /// <summary>
    /// Each list check logs when Utils.CheckHaveItemNull reports a null element. Passing this as
    /// the context lets the console select the asset.
    /// </summary>
    public virtual void OnValidateNullPointer()
    {
        if (Utils.CheckHaveItemNull(listDataVehicle))
        {
            Debug.LogError("DataInputController: listDataVehicle có phần tử = null", this);
        }
        // dataUpdates is iterated as key-value pairs and each value list is checked, so the
        // message can repeat once per bad entry.
        foreach (var item in dataUpdateVehicle.dataUpdates)
        {
            if (Utils.CheckHaveItemNull(item.Value))
            {
                Debug.LogError("DataInputController: listDataUpdateVehicle có phần tử = null", this);
            }
        }

        
        if (Utils.CheckHaveItemNull(listDataDrone))
        {
            Debug.LogError("DataInputController: listDataDrone có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listDataPickUp))
        {
            Debug.LogError("DataInputController: listDataPickUp có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listBigPacks))
        {
            Debug.LogError("DataInputController: listBigPacks có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listMiniPacks))
        {
            Debug.LogError("DataInputController: listMiniPacks có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listSpecialPacks))
        {
            Debug.LogError("DataInputController: listSpecialPacks có phần tử = null", this);
        }
        if (Utils.CheckHaveItemNull(listMiddlePacks))
        {
            Debug.LogError("DataInputController: listMiddlePacks có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listPiggyBanks))
        {
            Debug.LogError("DataInputController: listPiggyBanks có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listJobBase))
        {
            Debug.LogError("DataInputController: listJobBase có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listJobs))
        {
            Debug.LogError("DataInputController: listJobs có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listDataMissions))
        {
            Debug.LogError("DataInputController: listDataMissions có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listUserExps))
        {
            Debug.LogError("DataInputController: listUserExps có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listLevelBoss))
        {
            Debug.LogError("DataInputController: listLevelBoss có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listDataReward))
        {
            Debug.LogError("DataInputController: listDataReward có phần tử = null", this);
        }
        if (Utils.CheckHaveItemNull(listRewardDaily))
        {
            Debug.LogError("DataInputController: listRewardDaily có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listSongDatas))
        {
            Debug.LogError("DataInputController: listSongDatas có phần tử = null", this);
        }

        if (Utils.CheckHaveItemNull(listGemBuyToPlayContinues))
        {
            Debug.LogError("DataInputController: listGemBuyToPlayContinues có phần tử = null", this);
        }

        // The three single references are tested directly for null instead of through the list
        // helper.
        if (bonnusFuel == null)
        {
            Debug.LogError("DataInputController: bonnusFuel = null", this);
        }

        if (dataVehicleTutorial == null)
        {
            Debug.LogError("DataInputController: dataVehicleTutorial = null", this);
        }

        if (dailyGifts == null)
        {
            Debug.LogError("DataInputController: dailyGifts = null", this);
        }
    }

    public virtual void OnValidateDataVehicle()
    {
        // The vehicle list must hold one fewer entry than IndexVehicle has names, e.g. an enum of
        // 10 names expects 9 vehicles.
        int indexLast = System.Enum.GetNames(typeof(IndexVehicle)).Length-1;

        if (listDataVehicle.Count != indexLast)
        {
            Debug.LogErrorFormat(this, "DataInputController: listDataVehicle số lượng data Vehicle ({0}) phải bằng số lượng Vehicle trong config({1})", listDataVehicle.Count, indexLast);
        }
    }

    public virtual void OnValidatePickUp()
    {
        // Pick-ups must match the IndexItem name count exactly, with no adjustment.
        int amountPickUp = System.Enum.GetNames(typeof(IndexItem)).Length;

        if (amountPickUp != listDataPickUp.Count)
        {
            Debug.LogErrorFormat(this, "DataInputController: listDataPickUp Lỗi số lượng data Pick up ({0}) không khớp với số lượng pick up trong config({1})", listDataPickUp.Count, amountPickUp);
        }
    }

    public virtual void OnValidateJobBase()
    {
        // Job bases must also match the IdJobBase name count one to one.
        int amountJobBase = System.Enum.GetNames(typeof(IdJobBase)).Length;

        if (amountJobBase != listJobBase.Count)
        {
            Debug.LogErrorFormat(this, "DataInputController: listJobBase Lỗi số lượng data job base({0}) không khớp với số lượng job base trong config({1})", listJobBase.Count, amountJobBase);
        }
    }
    

    public virtual void OnValidateMission()
    {
        // Missions, like vehicles, expect one fewer entry than IndexMission has names, e.g. 6
        // names expect 5 missions.
        int amountMissionType = System.Enum.GetNames(typeof(IndexMission)).Length-1;

        if (amountMissionType != listDataMissions.Count)
        {
            Debug.LogErrorFormat(this, "DataInputController: listDataMissions Lỗi số lượng data mission ({0}) không khớp số lượng mission trong config ({1})", listDataMissions.Count, amountMissionType);
        }
    }


}
