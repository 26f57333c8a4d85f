/*
 * Applies what the ship picks up and runs the timed effects on it. AddItem is called by the ship's
 * trigger with the item's pool id: coins, gems and exp go to ResultCollection (and the HUD), mission
 * items to the current mission, and the rest start an effect: booster (nitro: immune, rams enemies,
 * faster game), armor (a shield that takes damage before hp), power-up (main and side guns one level
 * up), magnet, x2 score, or a bonus level (fever). UpdateInfoItem, run every frame by the ship, counts
 * the effects down and ends them. Drones start the same effects through the public Active methods.
 */
using UnityEngine;

public class ItemVehicleController : MonoBehaviour
{
    public DataEffectVehicle effectVehicle;
    public GameObject fxDroneHp;

    [Header("Time of the item effects")]
    public float timeBoosterItem = 3f;
    public float timeAmorItem = 8f;
    public float amorItem = 100f;
    public float timePowerUpItem = 8f;
    public float timeMagnetItem = 8f;
    public float timeX2Item = 8f;

    /// <summary>
    /// True while a magnet item pulls nearby items (AbsItemInGame).
    /// </summary>
    [HideInInspector]
    public bool isMagnetItem;

    private AbsVehicleController vehicleController;
    private ScenePlayController scenePlayController;
    private EventGamePlayManager eventGamePlay;

    private float timeBooster;
    private float speedBeforeBooster;
    private float timeAmor;
    private float timePowerUp;
    private float timeMagnet;
    private float timeX2;
    private float timeBonusLevel;
    private bool isBonusLevel;
    private bool hasSentBeforeEndBonus;

    public void Init(AbsVehicleController vehicleController)
    {
        this.vehicleController = vehicleController;
        scenePlayController = vehicleController.scenePlayController;
        eventGamePlay = scenePlayController.evenGamePlayManager;
        timeBooster = 0f;
        timeAmor = 0f;
        timePowerUp = 0f;
        timeMagnet = 0f;
        timeX2 = 0f;
        isMagnetItem = false;
        isBonusLevel = false;
        if (fxDroneHp != null)
        {
            fxDroneHp.SetActive(false);
        }
    }

    /// <summary>
    /// Every frame: each running effect loses this frame's time and ends at zero.
    /// </summary>
    public void UpdateInfoItem()
    {
        float deltaTime = Time.deltaTime;

        if (timeBooster > 0f)
        {
            timeBooster -= deltaTime;
            if (timeBooster <= 0f)
            {
                DeactiveBooster();
            }
        }

        if (timeAmor > 0f)
        {
            timeAmor -= deltaTime;
            if (timeAmor <= 0f)
            {
                DeactiveAmor();
            }
        }

        if (timePowerUp > 0f)
        {
            timePowerUp -= deltaTime;
            if (timePowerUp <= 0f)
            {
                DeactivePowerUp();
            }
        }

        if (timeMagnet > 0f)
        {
            timeMagnet -= deltaTime;
            if (timeMagnet <= 0f)
            {
                isMagnetItem = false;
            }
        }

        if (timeX2 > 0f)
        {
            timeX2 -= deltaTime;
            if (timeX2 <= 0f && eventGamePlay.OnDeActiveRepBoost != null)
            {
                eventGamePlay.OnDeActiveRepBoost();
            }
        }

        if (isBonusLevel)
        {
            UpdateBonusLevel(deltaTime);
        }
    }

    public void AddItem(int id, AbsItemInGame item)
    {
        if (vehicleController.stateParameterShip.isDie)
        {
            return;
        }

        item.HandleItemCollection();
        ResultCollection result = ResultCollection.Instance;
        switch ((IdItemInGame)id)
        {
            case IdItemInGame.COIN:
                result.AddMoney(ConfigInGame.VALUE_MONEY_ITEM_ADD);
                AudioAssistant.Shot(StringHelper.SOUND_MONEY_1);
                if (eventGamePlay.OnCrashChange != null)
                {
                    eventGamePlay.OnCrashChange(result.coin);
                }
                break;
            case IdItemInGame.GEM:
                result.AddGem(1);
                AudioAssistant.Shot(StringHelper.SOUND_MONEY_2);
                if (eventGamePlay.OnGemChange != null)
                {
                    eventGamePlay.OnGemChange(result.gem);
                }
                break;
            case IdItemInGame.EXP:
                result.AddXp(ConfigInGame.VALUE_EXP_ITEM_ADD);
                AudioAssistant.Shot(StringHelper.SOUND_XP_COLLECT);
                break;
            case IdItemInGame.MISSION_ITEM:
                CollectMissionItem();
                break;
            case IdItemInGame.BOOSTER:
                ActiveBooster(timeBoosterItem);
                break;
            case IdItemInGame.ARMOR:
                ActiveAmor(amorItem, timeAmorItem);
                break;
            case IdItemInGame.POWER_UP:
                if (timePowerUp <= 0f)
                {
                    ActivePowerUp();
                }
                timePowerUp = timePowerUpItem;
                break;
            case IdItemInGame.MAGNET:
                isMagnetItem = true;
                timeMagnet = timeMagnetItem;
                AudioAssistant.Shot(StringHelper.SOUND_MAGNET);
                break;
            case IdItemInGame.X2_SCORE:
                if (timeX2 <= 0f && eventGamePlay.OnActiveRepBoost != null)
                {
                    eventGamePlay.OnActiveRepBoost();
                }
                timeX2 = timeX2Item;
                AudioAssistant.Shot(StringHelper.SOUND_X2_SCORE);
                break;
            case IdItemInGame.FEVER:
                StartBonusLevel();
                break;
        }
        item.gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts toward the current mission until its target is reached: the saved amount and this
    /// run's count (ResultCollection.itemCollect) both grow, and the HUD shows the saved amount.
    /// </summary>
    private void CollectMissionItem()
    {
        DataController dataController = DataController.instance;
        DataPlayer dataPlayer = dataController.UserProfile.dataPlayer;
        if (dataPlayer.currentIndexMission == -1)
        {
            return;
        }
        int amountNeeded = dataController.GetAmountNeededMissionCollection();
        if (amountNeeded == -1 || dataPlayer.currentMissionAmountCollection >= amountNeeded)
        {
            return;
        }
        dataController.UserProfile.UpdateCurrentMissionAmount(1);
        ResultCollection.Instance.AddItemCollect(1);
        if (eventGamePlay.OnMissionCollection != null)
        {
            eventGamePlay.OnMissionCollection(dataPlayer.currentMissionAmountCollection);
        }
    }

    #region Booster

    /// <summary>
    /// Nitro: the ship is immune and rams enemies while the game runs at dataInput.gameSpeedWithNitro.
    /// A booster picked up while one runs only lengthens it.
    /// </summary>
    public void ActiveBooster(float duration)
    {
        if (!vehicleController.stateParameterShip.isBoosting)
        {
            vehicleController.stateParameterShip.isBoosting = true;
            speedBeforeBooster = scenePlayController.gameSpeed;
            float speedNitro = DataController.instance.dataInput.gameSpeedWithNitro;
            if (speedNitro > scenePlayController.gameSpeed)
            {
                scenePlayController.gameSpeedManager.IncreaseGameSpeed(speedNitro);
            }
            AudioAssistant.Shot(StringHelper.SOUND_NITRO);
        }
        timeBooster = Mathf.Max(timeBooster, duration);
    }

    public void DeactiveBooster()
    {
        timeBooster = 0f;
        if (!vehicleController.stateParameterShip.isBoosting)
        {
            return;
        }
        vehicleController.stateParameterShip.isBoosting = false;
        scenePlayController.gameSpeedManager.DecreaseGameSpeed(speedBeforeBooster);
        AudioAssistant.Shot(StringHelper.SOUND_NITRO_END);
    }

    #endregion

    #region Armor

    /// <summary>
    /// A shield of amount points for duration seconds; InfoParameterVehicle.DoHP empties it first.
    /// </summary>
    public void ActiveAmor(float amount, float duration)
    {
        InfoParameterVehicle info = vehicleController.infoParameterShip;
        info.amorMax = amount;
        info.amor = amount;
        timeAmor = duration;
        eventGamePlay.OnPlayerAmorChange(info.amorMax, info.amor);
    }

    private void DeactiveAmor()
    {
        InfoParameterVehicle info = vehicleController.infoParameterShip;
        info.amor = 0f;
        eventGamePlay.OnPlayerAmorChange(info.amorMax, info.amor);
    }

    #endregion

    #region Power up

    /// <summary>
    /// Each active power-up (item or drone) puts the main and side guns one level up.
    /// </summary>
    public void ActivePowerUp()
    {
        InfoParameterVehicle info = vehicleController.infoParameterShip;
        info.levelPowerUp++;
        info.InitParameterGun();
    }

    public void DeactivePowerUp()
    {
        InfoParameterVehicle info = vehicleController.infoParameterShip;
        if (info.levelPowerUp <= 0)
        {
            return;
        }
        info.levelPowerUp--;
        info.InitParameterGun();
    }

    #endregion

    #region Bonus level

    /// <summary>
    /// A fever item starts a bonus level chosen by FeverSpawnController among the unlocked ones
    /// (pickup 102 for FEVER1, 106 for FEVER2). It lasts the pickup's duration at its level, with
    /// DataController.dataFever set from dataInput.dataTempestLevel for that level; nothing starts if
    /// a bonus level runs or none can be drawn.
    /// </summary>
    private void StartBonusLevel()
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        // The same conditions as FeverSpawnController's draw, which needs at least one level to draw.
        bool canFever1 = userProfile.IsThisPickUpUnlocked((int)IdPickUp.FEVER_1);
        bool canFever2 = userProfile.IsThisPickUpUnlocked((int)IdPickUp.FEVER_2)
            && scenePlayController.gameSpeed > FeverSpawnController.GAME_SPEED_MIN_SPAWN_ITEM_FEVER_2;
        if (isBonusLevel || (!canFever1 && !canFever2))
        {
            return;
        }

        IdBonusLevel idBonusLevel = scenePlayController.spawnFeverController.RequestSpawn();
        int idPickUp = idBonusLevel == IdBonusLevel.FEVER1 ? (int)IdPickUp.FEVER_1 : (int)IdPickUp.FEVER_2;
        int level = userProfile.GetDataPickUp(idPickUp).level;
        DataInputController dataInput = DataController.instance.dataInput;
        DataResourceFever[] dataTempestLevel = dataInput.dataTempestLevel;
        DataController.instance.dataFever = dataTempestLevel[Mathf.Clamp(level - 1, 0, dataTempestLevel.Length - 1)];
        ShopDataPickUp dataPickUp = dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[idPickUp]];
        timeBonusLevel = dataPickUp.duration[Mathf.Clamp(level - 1, 0, dataPickUp.duration.Length - 1)];

        isBonusLevel = true;
        hasSentBeforeEndBonus = false;
        vehicleController.infoParameterShip.bonusLevelCurrent = idBonusLevel;
        vehicleController.stateParameterShip.isFever1 = idBonusLevel == IdBonusLevel.FEVER1;
        vehicleController.stateParameterShip.isFever2 = idBonusLevel == IdBonusLevel.FEVER2;
        eventGamePlay.OnStartBonusLevel(idBonusLevel);
    }

    /// <summary>
    /// OnBeforeEndBonusLevel goes out timeChangeState seconds before the end, so the bonus spawns
    /// stop while the level changes back; OnEndBonusLevel ends it.
    /// </summary>
    private void UpdateBonusLevel(float deltaTime)
    {
        timeBonusLevel -= deltaTime;
        IdBonusLevel idBonusLevel = vehicleController.infoParameterShip.bonusLevelCurrent;
        if (!hasSentBeforeEndBonus && timeBonusLevel <= DataController.instance.dataFever.timeChangeState)
        {
            hasSentBeforeEndBonus = true;
            if (eventGamePlay.OnBeforeEndBonusLevel != null)
            {
                eventGamePlay.OnBeforeEndBonusLevel(idBonusLevel);
            }
        }
        if (timeBonusLevel > 0f)
        {
            return;
        }
        isBonusLevel = false;
        vehicleController.stateParameterShip.isFever1 = false;
        vehicleController.stateParameterShip.isFever2 = false;
        if (eventGamePlay.OnEndBonusLevel != null)
        {
            eventGamePlay.OnEndBonusLevel(idBonusLevel);
        }
    }

    #endregion
}
