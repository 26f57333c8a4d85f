/*
 * Two ways to pick which owned drone to spawn; both return IdDrone.NONE for an empty inventory,
 * and their Init does nothing.
 */
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class SpawnDroneAlgorithm1 : ISpawnDroneAlgorithm
{
    public void Init(DroneSpawnController droneSpawnController)
    {
        
    }

    public IdDrone SpawnDrone()
    {
        
        var dataController = DataController.instance;
        List<DroneInventory> listInventory = dataController.UserProfile.dataPlayer.listDroneInventory;
        if (listInventory.Count == 0) return IdDrone.NONE;
        return (IdDrone)Utils.GetRandom<DroneInventory>(listInventory).id;
    }
}

public class SpawnDroneAlgorithm2 : ISpawnDroneAlgorithm
{
    /// <summary>
    /// Round-robin cursor into the inventory that persists across calls on the same instance.
    /// </summary>
    private int curentDrone = 0;

    public void Init(DroneSpawnController droneSpawnController)
    {
       
    }

    public IdDrone SpawnDrone()
    {
        IdDrone dorne; //can tra ve drone
        
        var dataController = DataController.instance;
        List<DroneInventory> listInventory = dataController.UserProfile.dataPlayer.listDroneInventory;
        if (listInventory.Count == 0) return IdDrone.NONE;
        // Wraps to the start once past the end, so inventory A, B, C yields A, B, C, A.
        if (curentDrone == listInventory.Count)
        {
            curentDrone = 0;
        }

        dorne = (IdDrone)listInventory[curentDrone].id;

        curentDrone++;
        return dorne;
    }
}
