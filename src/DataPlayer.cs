/*
 * Holds one player's saved state and fills it from values stored through PlayerPrefManager.
 * LoadData first reads the single-value fields such as currency, level and mission progress. It
 * then walks each catalog in DataInputController and adds an inventory entry only for ids whose
 * stored quantity is at least one, and finally rebuilds the rival list. LoadFakeDataTutorial reads
 * the single values and rivals but fills the vehicle, drone and pickup inventories with fixed
 * values instead of stored quantities. Only the rival list is cleared before filling; the other
 * lists are appended to.
 */
using System.Collections.Generic;
/// <summary>
/// Marked serializable so serializers that honour this attribute include the public fields,
/// inventory lists among them.
/// </summary>
[System.Serializable]
public class DataPlayer
{
	public string nameUser;
	public string idUser;

	/// <summary>
	/// Filled by GetDataSimpleUser with three stored values appended in the order one, two, three;
	/// indexJob is read from its own key.
	/// </summary>
	public List<int> listCurrentIndexJob = new List<int>();

	/// <summary>
	/// Coin is the only currency read through the long getter; diamond and goldCash use the int
	/// getter.
	/// </summary>
	public long coin;
	public int diamond;
	public int goldCash;

	public int fuel;

	public int level;
	public int exp;
	public int fuelMax;

	/// <summary>
	/// Defaults to 1, not 0, when nothing has been stored.
	/// </summary>
	public float sensitivity;

	public int indexJob;
	public int currentIndexMission;
	public int currentMissionLevel;
	public int currentMissionAmountCollection;

	/// <summary>
	/// The same default of 10 is passed again when the stored selection is read, so a missing key
	/// keeps this value.
	/// </summary>
	public int idVehicleSelect = 10;
	public int RepInOneLevel;
	public int RepMax;
	public int levelBoss;

	public int avatarIndex;

	/// <summary>
	/// After LoadData these lists hold only ids with a stored quantity of at least one, in the
	/// order of the input catalog.
	/// </summary>
	public List<VehicleInventory> listVehicleInventory = new List<VehicleInventory>();
	public List<PickupInventory> listPickUpInventory = new List<PickupInventory>();
	public List<DataInventoryAvatar> listAvatarInventory = new List<DataInventoryAvatar>();
	public List<DroneInventory> listDroneInventory = new List<DroneInventory>();
	public List<JobInventory> listJobInventory = new List<JobInventory>();
	public List<GunSetInventory> listGunSetInventory = new List<GunSetInventory>();
	public List<RivalData> listRivalData = new List<RivalData>();

	public int numberPlayWithLevelExp;
	public int numberPlayInGame;
	public int countTimePlayToPlayAds;
	/// <summary>
	/// Boolean flags are stored as ints and read as true only when the stored value is exactly 1;
	/// 0, 2 or any other value gives false.
	/// </summary>
	public bool isUnlimitedEnergy;
	public bool isBuyX2Coin;
	public int numberTimeOpenChest;
	public int dayPlayGame;
	public int sessionTimeLatest;
	public int timeWatchVideoDailyToday;
	public bool isActiveMission;
	public bool isBoughtTimeVoyagerPack;
	public int currentIndexDataWatchBox;
	public bool isBought3DronePack;

	/// <summary>
	/// Field initializers create the empty lists and set idVehicleSelect; nothing is read from
	/// storage until a Load method runs.
	/// </summary>
	public DataPlayer()
	{
	}

	/// <summary>
	/// Single values are read first, then one pass over each catalog in inputData. A null catalog
	/// list throws at its Count. The vehicle reader also receives the gun set list.
	/// </summary>
	public void LoadData(DataInputController inputData)
	{
		GetDataSimpleUser();
		GetDataJob(inputData.listJobBase);
		GetDataVehicle(inputData.listDataVehicle, inputData.listDataGunSet);
		GetDataPickUp(inputData.listDataPickUp);
		GetDataAvatar(inputData.listDataAvatar);
		GetDataDrone(inputData.listDataDrone);
		GetDataGunSet(inputData.listDataGunSet);
		GetDataRival();
	}
	
	/// <summary>
	/// Reads the stored single values and rivals, then grants a fixed vehicle, every drone and
	/// every pickup except one. Job, avatar and gun set inventories stay empty.
	/// </summary>
	public void LoadFakeDataTutorial(DataInputController inputData)
	{
		GetDataSimpleUser();
		GetDataRival();
		int idVehicle = 18;
		// The catalog is indexed by position, not id, so the id is first mapped to its position in
		// listDataVehicle.
		int indexVehicle = DataConfig.HASH_ID_VEHICLE[idVehicle];
		ShopDataVehicle inputDataVehicle = inputData.listDataVehicle[indexVehicle];
		GetDataVehicleFake(inputDataVehicle, inputData.listDataGunSet);
		// Assigned after GetDataSimpleUser, so it overrides any stored vehicle selection.
		idVehicleSelect = idVehicle;
		
		
		GetDataDroneFakeTut(inputData.listDataDrone);
		GetDataPickUpFakeTut(inputData.listDataPickUp);
	}

	void GetDataSimpleUser()
	{
		coin = PlayerPrefManager.GetDataUserSimpleLong(USER_DATA_SIMPLE.COIN, 0);
		level = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, 0);
		diamond = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.DIAMOND, 0);
		fuel = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.FUEL, 0);
		exp = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.EXP, 0);
		fuelMax = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.MAX_FUEL, DataConfig.START_MAX_FUEL);
		goldCash = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.GOLD_CASH, 0);
		// Defaults to -1 rather than 0, so a stored value of 0 stays distinct from the missing-key
		// default.
		currentIndexMission = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, -1);
		currentMissionLevel = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL, 0);
		currentMissionAmountCollection =
			PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED, 0);
		listCurrentIndexJob.Add(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_ONE, 0));
		listCurrentIndexJob.Add(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_TWO, 0));
		listCurrentIndexJob.Add(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_THREE, 0));
		indexJob = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_JOB, 0);
		// Default 10 matches the field initializer.
		idVehicleSelect = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.ID_VEHICLE_SELECT, 10);
		currentIndexDataWatchBox =
			PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_WATCHBOX_DATA, 0);
		sensitivity = PlayerPrefManager.GetDataUserSimpleFloat(USER_DATA_SIMPLE.SENSITIVITY, 1);
		avatarIndex = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX, 0);
		nameUser = PlayerPrefManager.GetDataUserSimpleString(USER_DATA_SIMPLE.NAME, "ROOKIE");
		idUser = PlayerPrefManager.GetDataUserSimpleString(USER_DATA_SIMPLE.ID_PLAYER, "Kakashi");
		RepInOneLevel = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.REP_IN_ONE_LEVEL, 0);
		RepMax = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, 0);
		levelBoss = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, 0);
		numberPlayWithLevelExp =
			PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_IN_THIS_LEVEL_EXP, 0);
		numberPlayInGame = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_IN_GAME, 0);
		countTimePlayToPlayAds = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_ADS_REWARD, 0);
		isUnlimitedEnergy =
			PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY, 0) == 1;
		numberTimeOpenChest = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.NUMBER_TIME_OPEN_CHEST, 0);
		dayPlayGame = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.DAY_PLAY_GAME, 0);
		sessionTimeLatest = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.TIME_SESSION_LATEST, 0);
		timeWatchVideoDailyToday =
			PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.TIME_WATCH_VIDEO_DAILY_TODAY, 0);
		isActiveMission = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_ACTIVE_MISSION, 0) == 1;
		isBoughtTimeVoyagerPack =
			PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_BOUGHT_TIME_VOYAGER_PACK, 0) == 1;
		isBought3DronePack = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_BOUGHT_3_DRONE, 0) == 1;
		isBuyX2Coin = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_BUY_X2_COIN, 0) == 1;
	}

	/// <summary>
	/// For each catalog vehicle, the stored quantity decides inclusion. Example: three vehicles
	/// with stored quantities 0, 2 and 1 give two entries, for the second and third ids. Armor and
	/// machine gun levels default to 1; the side and advance gun levels use the getters' own
	/// defaults.
	/// </summary>
	void GetDataVehicle(List<ShopDataVehicle> listDataVehiclesShop, List<ShopDataGunSet> listGunSet)
	{
		int i = 0;
		for (i = 0; i < listDataVehiclesShop.Count; i++)
		{
			int id = listDataVehiclesShop[i].id;
			int quantityVH = PlayerPrefManager.GetQuantityVehicle(id, 0);
			if (quantityVH < 1)
			{
				continue;
			}

			// The unlock-state array gets one slot per entry in the skin cost array, so skin state
			// j matches skin cost j.
			VehicleInventory vehicleInventory = new VehicleInventory(listDataVehiclesShop[i].listQuantityGemUnlockSkin.Length);
			vehicleInventory.quantity = quantityVH;
			vehicleInventory.id = id;
			vehicleInventory.levelAmor = PlayerPrefManager.GetLevelArmorVehicle(id, 1);
			vehicleInventory.baseLevelMachineGun = PlayerPrefManager.GetLevelMachineGunVehicle(id, 1);
			vehicleInventory.baseLevelSideGun = PlayerPrefManager.GetLevelExtraGunVehicle(id);
			vehicleInventory.baseLevelAdvanceGun = PlayerPrefManager.GetLevelAdvanceGunVehicle(id);
			vehicleInventory.indexGunAdvance = (IndexGunSet) PlayerPrefManager.GetIndexGunSetVehicle(id);
			int j = 0;
			// Reads each skin's unlock state by its position j for this vehicle id.
			for (j = 0; j < vehicleInventory.listStateUnlockSkin.Length; j++)
			{
				vehicleInventory.listStateUnlockSkin[j] = PlayerPrefManager.GetUnlockStateSkin(id, j);
			}

			vehicleInventory.currentSkin = PlayerPrefManager.GetCurrentSkin(id);
			listVehicleInventory.Add(vehicleInventory);
		}
	}

	/// <summary>
	/// Builds one owned vehicle without stored quantity or levels. Each gun level equals the length
	/// of that gun's upgrade cost array; a five-entry machine gun cost array gives
	/// baseLevelMachineGun 5. Skin unlock states are still read from storage, and the current skin
	/// is forced to 0.
	/// </summary>
	void GetDataVehicleFake(ShopDataVehicle inputDataFakeVehicle, List<ShopDataGunSet> listGunSet)
	{
		VehicleInventory vehicleInventory =
			new VehicleInventory(inputDataFakeVehicle.listQuantityGemUnlockSkin.Length);
		vehicleInventory.quantity = 1;
		int id = inputDataFakeVehicle.id;
		vehicleInventory.id = id;
		vehicleInventory.levelAmor = 1;
		vehicleInventory.baseLevelMachineGun = inputDataFakeVehicle.quantityCoinUpgradeMachineGun.Length;
		vehicleInventory.baseLevelSideGun = inputDataFakeVehicle.quantityCoinUpgradeExtraGun.Length;
		vehicleInventory.baseLevelAdvanceGun = inputDataFakeVehicle.quantityCoinUpgradeAdvanceGun.Length;
		vehicleInventory.indexGunAdvance = IndexGunSet.RAPID;
		int j;
		for (j = 0; j < vehicleInventory.listStateUnlockSkin.Length; j++)
		{
			vehicleInventory.listStateUnlockSkin[j] = PlayerPrefManager.GetUnlockStateSkin(id, j);
		}

		vehicleInventory.currentSkin = 0;
		listVehicleInventory.Add(vehicleInventory);
	}

	/// <summary>
	/// Adds an avatar entry with id and quantity only for avatars whose stored quantity is at least
	/// one.
	/// </summary>
	void GetDataAvatar(List<ShopDataAvatar> listAvatars)
	{
		for (int i = 0; i < listAvatars.Count; i++)
		{
			int id = listAvatars[i].id;
			int quantity = PlayerPrefManager.GetQuantityAvatar(id, 0);
			if (quantity < 1)
			{
				continue;
			}

			DataInventoryAvatar avatar = new DataInventoryAvatar();
			avatar.quantity = quantity;
			avatar.id = id;
			listAvatarInventory.Add(avatar);
		}
	}

	/// <summary>
	/// Owned pickups also read a stored level, defaulting to 1.
	/// </summary>
	void GetDataPickUp(List<ShopDataPickUp> listPickups)
	{
		for (int i = 0; i < listPickups.Count; i++)
		{
			int id = listPickups[i].id;
			int quantityPickUp = PlayerPrefManager.GetQuantityPickUp(id, 0);
			if (quantityPickUp < 1)
			{
				continue;
			}

			PickupInventory pickupInventory = new PickupInventory();
			pickupInventory.quantity = quantityPickUp;
			pickupInventory.id = id;
			pickupInventory.level = PlayerPrefManager.GetLevelPickUp(id, 1);
			listPickUpInventory.Add(pickupInventory);
		}
	}
	
	/// <summary>
	/// Grants quantity 1 of every catalog pickup except FEVER_1, ignoring storage. Id 101 gets
	/// level 1; every other pickup's level is the length of its upgrade cost array, so a four-entry
	/// array gives level 4.
	/// </summary>
	void GetDataPickUpFakeTut(List<ShopDataPickUp> listPickups)
	{
		for (int i = 0; i < listPickups.Count; i++)
		{
			int id = listPickups[i].id;
			if (id == (int)IdPickUp.FEVER_1)
			{
				continue;
			}
			PickupInventory pickupInventory = new PickupInventory();
			pickupInventory.quantity = 1;
			pickupInventory.id = id;
			if (id == 101)
			{
				pickupInventory.level =1;
			}
			else
			{
				pickupInventory.level = listPickups[i].quanityCoinUpgrade.Length;
			}
			
			listPickUpInventory.Add(pickupInventory);
		}
	}

	/// <summary>
	/// Keeps only gun sets with a stored quantity of at least one, recording id and quantity.
	/// </summary>
	void GetDataGunSet(List<ShopDataGunSet> listGunSet)
	{
		for (int i = 0; i < listGunSet.Count; i++)
		{
			int id = listGunSet[i].id;
			int quantity = PlayerPrefManager.GetQuantityGunSet(id, 0);
			if (quantity < 1)
			{
				continue;
			}

			GunSetInventory gunSetInventory = new GunSetInventory();
			gunSetInventory.quantity = quantity;
			gunSetInventory.id = id;
			listGunSetInventory.Add(gunSetInventory);
		}
	}

	/// <summary>
	/// Job ids come from idJob rather than id; only jobs with a stored quantity of at least one are
	/// kept.
	/// </summary>
	void GetDataJob(List<JobBase> listJob)
	{
		for (int i = 0; i < listJob.Count; i++)
		{
			int id = listJob[i].idJob;
			int quantity = PlayerPrefManager.GetQuantityJob(id, 0);
			if (quantity < 1)
			{
				continue;
			}

			JobInventory jobInventory = new JobInventory();
			jobInventory.quantity = quantity;
			jobInventory.id = id;
			listJobInventory.Add(jobInventory);
		}
	}

	/// <summary>
	/// Owned drones read a stored level and rankMax, each defaulting to 1.
	/// </summary>
	void GetDataDrone(List<ShopDataDrone> listDrones)
	{
		for (int i = 0; i < listDrones.Count; i++)
		{
			int id = listDrones[i].id;
			int quantity = PlayerPrefManager.GetQuantityDrone(id, 0);
			if (quantity < 1)
			{
				continue;
			}

			DroneInventory droneInventory = new DroneInventory();
			droneInventory.quantity = quantity;
			droneInventory.id = id;
			droneInventory.level = PlayerPrefManager.GetLevelDrone(id, 1);
			droneInventory.rankMax = PlayerPrefManager.GetRankDrone(id, 1);
			listDroneInventory.Add(droneInventory);
		}
	}
	
	/// <summary>
	/// Grants every catalog drone with quantity, level and rankMax all 1, with no storage reads and
	/// no id skipped.
	/// </summary>
	void GetDataDroneFakeTut(List<ShopDataDrone> listDrones)
	{
		for (int i = 0; i < listDrones.Count; i++)
		{
			int id = listDrones[i].id;
		
			DroneInventory droneInventory = new DroneInventory();
			droneInventory.quantity = 1;
			droneInventory.id = id;
			droneInventory.level = 1;
			droneInventory.rankMax = 1;
			listDroneInventory.Add(droneInventory);
		}
	}

	/// <summary>
	/// Clearing first means a repeated call replaces the rivals rather than adding to them. Rivals
	/// are read by slot index 0 to count minus one, so a count of zero or less leaves the list
	/// empty.
	/// </summary>
	void GetDataRival()
	{
		listRivalData.Clear();
		RivalData rivalData;
		int numberRival = PlayerPrefManager.GetNumberRival();
		for (int i = 0; i < numberRival; i++)
		{
			rivalData = new RivalData();
			// Missing values default to the name "Guest" and to 0 for score, score change and
			// sprite id.
			rivalData.Name = PlayerPrefManager.GetRivalName(i, "Guest");
			rivalData.Score = PlayerPrefManager.GetRivalScore(i, 0);
			rivalData.ScoreChange = PlayerPrefManager.GetRivalScoreChange(i, 0);
			rivalData.IdSprite = PlayerPrefManager.GetRivalIdSprite(i, 0);
			rivalData.played = PlayerPrefManager.IsRivalPlayed(i, 0);
			rivalData.IsBoss = PlayerPrefManager.IsRivaBoss(i);
			// isAppear is never read from storage and always starts false after loading.
			rivalData.isAppear = false;
			listRivalData.Add(rivalData);
		}
	}
}
