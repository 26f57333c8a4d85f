/*
 * Sends the player's drones out during a run. It sits on the ScenePlayController object and counts
 * down only while the run is in its in-game state and the ship is neither dead nor through. The
 * first drone comes when the ship starts shooting (dataInput.timeStartGame); after that, while a
 * drone slot on the ship is free, one more comes every TIME_DELAY_SPAWN seconds. Which drone comes
 * is asked of the ISpawnDroneAlgorithm (SpawnDroneAlgorithm2 takes the owned drones in turn); it is
 * taken from the pool at the level it has in the inventory and joins listDroneController.
 */
using UnityEngine;

public class DroneSpawnController : MonoBehaviour
{
    public const float TIME_DELAY_SPAWN = 5f;

    [HideInInspector]
    public ScenePlayController scenePlayController;

    private ISpawnDroneAlgorithm spawnDroneAlgorithm;

    private float counterSpawn;

    private bool isInit;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        spawnDroneAlgorithm = new SpawnDroneAlgorithm2();
        spawnDroneAlgorithm.Init(this);
        counterSpawn = DataController.instance.dataInput.timeStartGame;
        isInit = true;
    }

    private void Update()
    {
        if (!isInit || !CanSpawn())
            return;

        int index = GetIndexFreeSlot();
        if (index < 0)
            return;

        counterSpawn -= Time.deltaTime;
        if (counterSpawn > 0f)
            return;

        counterSpawn = TIME_DELAY_SPAWN;
        IdDrone idDrone = spawnDroneAlgorithm.SpawnDrone();
        // NONE: the player owns no drone.
        if (idDrone == IdDrone.NONE)
            return;

        SpawnDrone(idDrone, index);
    }

    private bool CanSpawn()
    {
        ScenePlayStateController stateController = scenePlayController.gamePlayStateController;
        if (!scenePlayController.isInit || stateController.currentState != stateController.ingameState)
        {
            return false;
        }
        StateParameterVehicle stateShip = scenePlayController.shipController.stateParameterShip;
        return !stateShip.isDie && !stateShip.isWin;
    }

    /// <summary>
    /// The first slot of the ship that no drone holds, or -1.
    /// </summary>
    private int GetIndexFreeSlot()
    {
        var listDronePosition = scenePlayController.shipController.publicInfo.listDronePosition;
        for (int i = 0; i < listDronePosition.Count; i++)
        {
            if (!listDronePosition[i].isBeUsing)
            {
                return i;
            }
        }
        return -1;
    }

    private void SpawnDrone(IdDrone idDrone, int index)
    {
        int id = (int)idDrone;
        var dataController = DataController.instance;
        ShopDataDrone dataDrone = dataController.dataInput.listDataDrone[DataConfig.HASH_ID_DRONE[id]];
        int levelDrone = dataController.UserProfile.GetDataDrone(id).level;

        BaseDroneController drone = scenePlayController.poolManager.SpawnDrone(id);
        scenePlayController.listDroneController.Add(drone);
        drone.Init(scenePlayController, levelDrone, index, dataDrone);
        AudioAssistant.Shot(StringHelper.SOUND_DRONE_COLLECT);
    }
}
