/*
 * How the next drone of a run is chosen among the owned ones (SpawnDroneAlgorithm1/2).
 */
public interface ISpawnDroneAlgorithm
{
    void Init(DroneSpawnController droneSpawnController);
    IdDrone SpawnDrone();
}
