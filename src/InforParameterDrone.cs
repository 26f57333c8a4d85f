/// <summary>
/// Holds a drone's combat values. Init replaces the defaults with shop data for the given level,
/// and damageOverLevel is indexed by level minus one, so level 1 reads entry 0.
/// </summary>
public class InforParameterDrone
{
    BaseDroneController Controller;

    public float distTimeShoot = 0.2f;
    public float speedBullet = 8;
    public float damage = 1;
    public int levelMainGun = 3;

    public float timeToDie = 10;

    public void Init(BaseDroneController Controller, int levelDrone, ShopDataDrone dataDrone)
    {
        levelMainGun = levelDrone;
        distTimeShoot = dataDrone.fireRate;
        speedBullet = dataDrone.speedBullet;
        this.Controller = Controller;
        timeToDie = dataDrone.GetDuration(levelDrone);
        damage = dataDrone.damageOverLevel[levelDrone - 1];

    }

}
