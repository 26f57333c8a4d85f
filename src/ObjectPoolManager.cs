/*
 * Keeps one object pool per id for each kind of runtime object, creating pools on demand and
 * instantiating from the prefab lists in DataResourceInGame when a pool has nothing to hand out.
 * Init must run first so the prefab source is set. ResetData drops every pool, and
 * InitCreateObject and the other Init methods prebuild instances so early spawns can reuse them.
 * Every Spawn method takes the same path: make sure a pool exists for the id, take from it, and
 * only on null instantiate a prefab and run its first-time init. Ships, drones, enemies and bosses
 * map the id through a hash table to a prefab index, while bullets, items and plain objects index
 * their prefab list by the id directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager : Singleton<ObjectPoolManager>
{
	public bool isInit;
	/// <summary>
	/// The source of every prefab list, set only by the first Init call and null before it, so any
	/// spawn that has to instantiate needs Init to have run.
	/// </summary>
	private DataResourceInGame dataResource;

	/// <summary>
	/// Decoration and light pools are keyed by id alone, and the zone given to their spawn methods
	/// only picks the prefab when instantiating, so an instance made under one zone can be handed
	/// out again for another zone with the same id.
	/// </summary>
	public Dictionary<int, ObjectPooling<AbsDecorateController>> dicDecorate = new Dictionary<int, ObjectPooling<AbsDecorateController>>();
	public Dictionary<int, ObjectPooling<AbsDecorateController>> dicLights = new Dictionary<int, ObjectPooling<AbsDecorateController>>();
	public Dictionary<int, ObjectPooling<AbsVehicleController>> dicPoolCharacter = new Dictionary<int, ObjectPooling<AbsVehicleController>>();
	public Dictionary<int, ObjectPooling<AbsEnemyController>> dicPoolEnemy = new Dictionary<int, ObjectPooling<AbsEnemyController>>();
	/// <summary>
	/// Bosses have pools apart from dicPoolEnemy, so a boss id and an enemy id may share a number
	/// without sharing instances.
	/// </summary>
	public Dictionary<int, ObjectPooling<AbsEnemyController>> dicPoolBoss = new Dictionary<int, ObjectPooling<AbsEnemyController>>();
	public Dictionary<int, ObjectPooling<BaseDroneController>> dicPoolDrones = new Dictionary<int, ObjectPooling<BaseDroneController>>();
	public Dictionary<int, ObjectPooling<UbhBullet>> dicPoolBullet = new Dictionary<int, ObjectPooling<UbhBullet>>();
	/// <summary>
	/// Holds raw GameObjects, and their controller is looked up with GetComponent only when they
	/// are created.
	/// </summary>
	public Dictionary<int, ObjectPooling<GameObject>> dicPoolGameObj = new Dictionary<int, ObjectPooling<GameObject>>();
	public Dictionary<int, ObjectPooling<AbsItemInGame>> dicPoolItemInGame = new Dictionary<int, ObjectPooling<AbsItemInGame>>();

	/// <summary>
	/// ResetData runs on every call, but isInit makes only the first call store dataResource, so
	/// later calls clear the pools and keep the original prefab source.
	/// </summary>
	public void Init(DataResourceInGame dataResource)
	{
		ResetData();
		if (isInit) return;
		isInit = true;
		this.dataResource = dataResource;
	}

	/// <summary>
	/// Only drops the dictionaries' references to their pools; instances already in the scene are
	/// not destroyed here.
	/// </summary>
	public void ResetData()
	{
		dicDecorate.Clear();
		dicLights.Clear();
		dicPoolCharacter.Clear();
		dicPoolEnemy.Clear();
		dicPoolBoss.Clear();
		dicPoolDrones.Clear();
		dicPoolBullet.Clear();
		dicPoolGameObj.Clear();
		dicPoolItemInGame.Clear();
	}

	/// <summary>
	/// Each list prebuilds numberSpawn instances per idObject. Enemy pools are created with
	/// Dictionary.Add, which throws on a duplicate key, so the same id must not appear in both
	/// listEnemy and listEnemyWithZone or twice in either list.
	/// </summary>
	public void InitCreateObject(List<ObjectInit> listWeapon,List<ObjectInit> listOtherObject,List<ObjectInit> listItem,
	List<ObjectInit> listEnemy,List<ObjectInit> listEnemyWithZone)
	{
		InitBullet(listWeapon);
		InitGameObj(listOtherObject);
		InitItem(listItem);
		InitEnemy(listEnemy);
		InitEnemyWithZone(listEnemyWithZone);	
	}

	#region Vehicle
	public AbsVehicleController SpawnShip(int id)
	{
		if (!dicPoolCharacter.ContainsKey(id))
		{
			CreateNewPoolShip(id);
		}

		AbsVehicleController newObj = dicPoolCharacter[id].New();
		if (newObj == null)
		{
			int idShipEncrypt = DataConfig.HASH_ID_VEHICLE[id];
			GameObject prefab = dataResource.listObjShip[0];   //hotfix,tam thoi ko phu thuoc vao id ship
			newObj = GameObject.Instantiate(prefab.GetComponent<AbsVehicleController>());
			newObj.InitConstant(id);
		}
		return newObj;
	}

	/// <summary>
	/// The pool for each id is created with Add, so an id that already has a ship pool throws.
	/// Prebuilt ships are left inactive.
	/// </summary>
	public void InitShip(List<int> listId)
	{
		for (int i = 0; i < listId.Count; i++)
		{
			CreateNewPoolShip(listId[i]);
			int idShipEncrypt = DataConfig.HASH_ID_VEHICLE[listId[i]];
			GameObject prefab = dataResource.listObjShip[0]; //hotfix,tam thoi ko phu thuoc vao id ship
			AbsVehicleController newObj = GameObject.Instantiate(prefab.GetComponent<AbsVehicleController>());
			newObj.InitConstant(listId[i]);
			newObj.mGameObj.SetActive(false);
		}
	}

	private void CreateNewPoolShip(int id)
	{
		ObjectPooling<AbsVehicleController> objectPooling = new ObjectPooling<AbsVehicleController>(1);
		dicPoolCharacter.Add(id, objectPooling);
	}
	#endregion

	#region Drone
	/// <summary>
	/// Unlike the other Spawn methods, this one activates the drone before returning it, whether
	/// the drone was reused or newly made.
	/// </summary>
	public BaseDroneController SpawnDrone(int id)
	{
		if (!dicPoolDrones.ContainsKey(id))
		{
			CreateNewPoolDrone(id);
		}
		BaseDroneController newObj = dicPoolDrones[id].New();
		if (newObj == null)
		{
			int idDroneEncrypt = DataConfig.HASH_ID_DRONE[id];
			GameObject prefab = dataResource.listObjDrone[idDroneEncrypt];
			newObj = GameObject.Instantiate(prefab.GetComponent<BaseDroneController>());
			// Drones get InitConstant with this manager as well as their id, while ships get only
			// the id.
			newObj.InitConstant(id, this);
		}
		newObj.gameObj.SetActive(true);
		return newObj;
	}

	/// <summary>
	/// Each id must be new to dicPoolDrones, since CreateNewPoolDrone uses Add, and the prebuilt
	/// drones are deactivated.
	/// </summary>
	public void InitDrone(List<int> listId)
	{
		for (int i = 0; i < listId.Count; i++)
		{
			CreateNewPoolDrone(listId[i]);
			int idDroneEncrypt = DataConfig.HASH_ID_DRONE[listId[i]];
			GameObject prefab = dataResource.listObjDrone[idDroneEncrypt];
			BaseDroneController newObj = GameObject.Instantiate(prefab.GetComponent<BaseDroneController>());
			newObj.InitConstant(listId[i], this);
			newObj.gameObj.SetActive(false);
		}
	}

	private void CreateNewPoolDrone(int id)
	{
		ObjectPooling<BaseDroneController> objectPooling = new ObjectPooling<BaseDroneController>(6);
		dicPoolDrones.Add(id, objectPooling);
	}
	#endregion

	#region Object Bullet
	/// <summary>
	/// The id indexes listObjWeapon directly, so it must be a valid index into that list.
	/// </summary>
	public UbhBullet SpawnBullet(int id)
	{
		if (!dicPoolBullet.ContainsKey(id))
		{
			CreateNewPoolBullet(id);
		}
		UbhBullet newObj = dicPoolBullet[id].New();
		if (newObj == null)
		{
			GameObject prefab = dataResource.listObjWeapon[id];
			newObj = GameObject.Instantiate(prefab.GetComponent<UbhBullet>());
			newObj.InitFisrt(id, this);
		}
		return newObj;
	}

	public void InitBullet(List<int> listId, int numberSpawn = 1)
	{
		for (int i = 0; i < listId.Count; i++)
		{
			CreateNewPoolBullet(listId[i]);
			GameObject prefab = dataResource.listObjWeapon[listId[i]];
			for (int k = 0; k < numberSpawn; k++)
			{
				UbhBullet newObj = GameObject.Instantiate(prefab.GetComponent<UbhBullet>());
				newObj.InitFisrt(listId[i], this);
				dicPoolBullet[listId[i]].Store(newObj);
			}
		}
	}

	/// <summary>
	/// Each prebuilt bullet is stored at once, so the next SpawnBullet for that id reuses it before
	/// anything is instantiated. For example, numberSpawn 3 gives three ready instances.
	/// </summary>
	public void InitBullet(List<ObjectInit> listId)
	{
		for (int i = 0; i < listId.Count; i++)
		{
			CreateNewPoolBullet(listId[i].idObject);
			GameObject prefab = dataResource.listObjWeapon[listId[i].idObject];
			for (int k = 0; k < listId[i].numberSpawn; k++)
			{
				UbhBullet newObj = GameObject.Instantiate(prefab.GetComponent<UbhBullet>());
				newObj.InitFisrt(listId[i].idObject, this);
				dicPoolBullet[listId[i].idObject].Store(newObj);
			}
		}
	}

	/// <summary>
	/// Guarded by ContainsKey, so bullet init may repeat an id. Ship, drone, enemy and game-object
	/// pool creation has no such guard.
	/// </summary>
	private void CreateNewPoolBullet(int id)
	{
		if (!dicPoolBullet.ContainsKey(id))
		{
			ObjectPooling<UbhBullet> objectPooling = new ObjectPooling<UbhBullet>(64);
			dicPoolBullet.Add(id, objectPooling);
		}
	}
	#endregion

	#region Object ItemInGame
	/// <summary>
	/// The id indexes listObjItemInGame directly, and item pool creation is guarded like the bullet
	/// pools.
	/// </summary>
	public AbsItemInGame SpawnItem(int id)
	{
		if (!dicPoolItemInGame.ContainsKey(id))
		{
			CreateNewPoolItem(id);
		}
		AbsItemInGame newObj = dicPoolItemInGame[id].New();
		if (newObj == null)
		{
			GameObject prefab = dataResource.listObjItemInGame[id];
			newObj = GameObject.Instantiate(prefab.GetComponent<AbsItemInGame>());
			newObj.InitFisrt(id, this);
		}
		return newObj;
	}

	public void InitItem(List<ObjectInit> listId)
	{
		for (int i = 0; i < listId.Count; i++)
		{
			CreateNewPoolItem(listId[i].idObject);
			GameObject prefab = dataResource.listObjItemInGame[(listId[i].idObject)];
			for (int k = 0; k < listId[i].numberSpawn; k++)
			{
				AbsItemInGame newObj = GameObject.Instantiate(prefab.GetComponent<AbsItemInGame>());
				newObj.InitFisrt((listId[i].idObject), this);
				dicPoolItemInGame[listId[i].idObject].Store(newObj);
			}
		}
	}

	private void CreateNewPoolItem(int id)
	{
		if (!dicPoolItemInGame.ContainsKey(id))
		{
			ObjectPooling<AbsItemInGame> objectPooling = new ObjectPooling<AbsItemInGame>(8);
			dicPoolItemInGame.Add(id, objectPooling);
		}
	}
	#endregion

	#region Object Enemy
	/// <summary>
	/// The id goes through DataConfigInGame.HASH_ID_ENEMY to find the index in listObjEnemy.
	/// </summary>
	public AbsEnemyController SpawnEnemy(int id)
	{
		if (!dicPoolEnemy.ContainsKey(id))
		{
			CreateNewPoolEnemy(id);
		}
		AbsEnemyController newObj = dicPoolEnemy[id].New();
		if (newObj == null)
		{
			int idPrefab = DataConfigInGame.HASH_ID_ENEMY[id];
			GameObject prefab = dataResource.listObjEnemy[idPrefab];
			newObj = GameObject.Instantiate(prefab.GetComponent<AbsEnemyController>());
			newObj.InitFisrt(id);
		}
		return newObj;
	}

	/// <summary>
	/// Shares dicPoolEnemy with SpawnEnemy, so the zone only chooses the prefab when the pool is
	/// empty. The id is cast to IdEnemy to find the zone table, and the zone's int value indexes
	/// that table's objects.
	/// </summary>
	public AbsEnemyController SpawnEnemyWithZone(int id, TypeZone zone)
	{
		if (!dicPoolEnemy.ContainsKey(id))
		{
			CreateNewPoolEnemy(id);
		}
		AbsEnemyController newObj = dicPoolEnemy[id].New();
		if (newObj == null)
		{
			GameObject prefab = dataResource.trapMapWithZone[(IdEnemy)id].m_objects[(int)zone];
			newObj = GameObject.Instantiate(prefab.GetComponent<AbsEnemyController>());
			newObj.InitFisrt(id);
		}
		return newObj;
	}

	public void InitEnemy(List<ObjectInit> listId)
	{
		for (int i = 0; i < listId.Count; i++)
		{
			CreateNewPoolEnemy(listId[i].idObject);
			int idPrefab = DataConfigInGame.HASH_ID_ENEMY[listId[i].idObject];
			GameObject prefab = dataResource.listObjEnemy[idPrefab];
			for (int k = 0; k < listId[i].numberSpawn; k++)
			{
				AbsEnemyController newObj = GameObject.Instantiate(prefab.GetComponent<AbsEnemyController>());
				newObj.InitFisrt(listId[i].idObject);
				dicPoolEnemy[listId[i].idObject].Store(newObj);
			}
		}
	}

	public void InitEnemyWithZone(List<ObjectInit> listId)
	{
		for (int i = 0; i < listId.Count; i++)
		{
			CreateNewPoolEnemy(listId[i].idObject);
			// The zone comes from the player's stored boss level data rather than from a
			// parameter, so that profile data must be loaded before this runs.
			int typeZone = (int)(DataController.instance.UserProfile.levelBossData.typeZone);
			GameObject prefab = dataResource.trapMapWithZone[(IdEnemy)listId[i].idObject].m_objects[typeZone];
			for (int k = 0; k < listId[i].numberSpawn; k++)
			{
				AbsEnemyController newObj = GameObject.Instantiate(prefab.GetComponent<AbsEnemyController>());
				newObj.InitFisrt(listId[i].idObject);
				dicPoolEnemy[(listId[i].idObject)].Store(newObj);
			}
		}
	}

	private void CreateNewPoolEnemy(int id)
	{
		ObjectPooling<AbsEnemyController> objectPooling = new ObjectPooling<AbsEnemyController>(12);
		dicPoolEnemy.Add(id, objectPooling);
	}
	#endregion

	#region Object Boss
	/// <summary>
	/// The boss id goes through HASH_ID_BOSS to find the index in listObjEnemyBoss.
	/// </summary>
	public AbsEnemyController SpawnBoss(int idBoss)
	{
		if (!dicPoolBoss.ContainsKey(idBoss))
		{
			CreateNewPoolBoss(idBoss);
		}
		AbsEnemyController newObj = dicPoolBoss[idBoss].New();
		if (newObj == null)
		{
			int idPrefab = DataConfigInGame.HASH_ID_BOSS[idBoss];
			GameObject prefab = dataResource.listObjEnemyBoss[idPrefab];
			newObj = GameObject.Instantiate(prefab.GetComponent<AbsEnemyController>());
			newObj.InitFisrt(idBoss);
		}
		return newObj;
	}

	private void CreateNewPoolBoss(int id)
	{
		ObjectPooling<AbsEnemyController> objectPooling = new ObjectPooling<AbsEnemyController>(1);
		dicPoolBoss.Add(id, objectPooling);
	}
	#endregion

	#region Object Game_Obj
	/// <summary>
	/// The prefab must carry an AbsObjectController, or GetComponent returns null and the InitFisrt
	/// call throws.
	/// </summary>
	public GameObject SpawnGameObj(int id)
	{
		if (!dicPoolGameObj.ContainsKey(id))
		{
			CreateNewPoolGameObj(id);
		}

		GameObject newObj = dicPoolGameObj[id].Count > 0 ? dicPoolGameObj[id].New() : null;
		if (newObj == null)
		{
			GameObject prefab = dataResource.listObjInGame[id];
			newObj = GameObject.Instantiate(prefab);
			newObj.GetComponent<AbsObjectController>().InitFisrt(id, this);
		}
		return newObj;
	}

	public void InitGameObj(List<ObjectInit> listId)
	{
		for (int i = 0; i < listId.Count; i++)
		{
			CreateNewPoolGameObj(listId[i].idObject);
			GameObject prefab = dataResource.listObjInGame[(listId[i].idObject)];
			for (int k = 0; k < listId[i].numberSpawn; k++)
			{
				GameObject newObj = GameObject.Instantiate(prefab);
				newObj.GetComponent<AbsObjectController>().InitFisrt((listId[i].idObject), this);
				dicPoolGameObj[(listId[i].idObject)].Store(newObj);
			}
		}
	}

	private void CreateNewPoolGameObj(int id)
	{
		ObjectPooling<GameObject> objectPooling = new ObjectPooling<GameObject>(8);
		dicPoolGameObj.Add(id, objectPooling);
	}
	#endregion

	#region Object Map Decorate
	/// <summary>
	/// typeZone selects the zone's decoration set and the id indexes into it, but only when a new
	/// instance is needed.
	/// </summary>
	public AbsDecorateController SpawnDecorate(int id, TypeZone typeZone)
	{
		if (!dicDecorate.ContainsKey(id))
		{
			CreateNewPoolDecorate(id);
		}
		AbsDecorateController newObj = dicDecorate[id].New();
		if (newObj == null)
		{
			GameObject prefab = dataResource.lisDecorates[typeZone].m_objects[id];
			newObj = GameObject.Instantiate(prefab.GetComponent<AbsDecorateController>());
			newObj.InitFisrt(id, this);
		}
		return newObj;
	}

	private void CreateNewPoolDecorate(int id)
	{
		ObjectPooling<AbsDecorateController> objectPooling = new ObjectPooling<AbsDecorateController>(8);
		dicDecorate.Add(id, objectPooling);
	}
	#endregion

	#region Object lights
	public AbsDecorateController SpawnDecorateOutLane(int id, TypeZone typeZone)
	{
		// Returns null when the data resource has no lights for the zone, and this check runs
		// before any pool is touched, so callers must handle null.
		if (!dataResource.listLights.ContainsKey(typeZone)) return null;
		if (!dicLights.ContainsKey(id))
		{
			CreateNewPoolLight(id);
		}
		AbsDecorateController newObj = dicLights[id].New();
		if (newObj == null)
		{
			GameObject prefab = dataResource.listLights[typeZone].m_objects[id];
			newObj = GameObject.Instantiate(prefab.GetComponent<AbsDecorateController>());
			newObj.InitFisrt(id, this);
		}
		return newObj;
	}

	private void CreateNewPoolLight(int id)
	{
		ObjectPooling<AbsDecorateController> objectPooling = new ObjectPooling<AbsDecorateController>(4);
		dicLights.Add(id, objectPooling);
	}
	#endregion
}
