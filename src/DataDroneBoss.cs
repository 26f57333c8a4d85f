/*
 * Shooting numbers a Helios boss hands to its side drones for the current pattern
 * (DroneBossWave.SetUpWayShoot).
 */
public class DataDroneBoss
{
    public float damage;
    public float firerate;
    public int numberBullet;
}
