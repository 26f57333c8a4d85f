/*
 * Gives a boss two drone companions linked to its body by lightning bolts. Init runs the base
 * setup, plays the appear sound, then SetUpDrone spawns both drones, gives them damage, fire rate
 * and bullet count from the current pattern, and creates the bolts. UpdateState ticks both drones
 * each frame. ChangePattern re-feeds the drones the new pattern's values, ShootNormalBullet fires
 * both together, and Die hides the drones and bolts.
 */
using DigitalRuby.LightningBolt;
using UnityEngine;
public class BossHelios : AbsBossController
{
    #region LazerBox
    #region Drone
    public GameObject droneLeft;
    public GameObject droneRight;

    //----------------Drone Lazer-------------
    public LightningBoltScript lightningBolt;

    [HideInInspector]
    public DroneBoss droneLeftSpawn;
    [HideInInspector]
    public DroneBoss droneRightSpawn;
    [HideInInspector]
    public LightningBoltScript lightningBoltScript1;
    [HideInInspector]
    public LightningBoltScript lightningBoltScript2;

    public Transform posDroneLeft;
    public Transform posDroneRight;

    public GameObject posConnectDrone1;
    public GameObject posConnectDrone2;

    DataDroneBoss dataDroneBoss;
    #endregion

    public override void Init(ScenePlayController sceneController, Vector3 posStart)
    {
        base.Init(sceneController, posStart);

        AudioAssistant.Shot("boss2_appear");

        SetUpDrone();
    }
    /// <summary>
    /// chuẩn bị
    /// </summary>
    public virtual void SetUpDrone()
    {
        // Drones are spawned from the prefabs' DroneBoss components. UpdateState,
        // ShootNormalBullet and Die all dereference droneLeftSpawn and droneRightSpawn, so this
        // must run before any of them.
        droneLeftSpawn = Instantiate(droneLeft.GetComponent<DroneBoss>());
        droneRightSpawn = Instantiate(droneRight.GetComponent<DroneBoss>());

        // Both drones share one DataDroneBoss, read from the pattern active when this runs.
        dataDroneBoss = new DataDroneBoss()
        {
            damage = dataBossMove.listPattern[typePattern].damage,
            firerate = dataBossMove.listPattern[typePattern].fireRate,
            numberBullet = dataBossMove.listPattern[typePattern].numberBulletInOneWay
        };
        droneLeftSpawn.Init(sceneController, posDroneLeft.position, dataDroneBoss);
        droneRightSpawn.Init(sceneController, posDroneRight.position, dataDroneBoss);


        droneLeftSpawn.SetParentPos(posDroneLeft);
        droneRightSpawn.SetParentPos(posDroneRight);

        //Lazer
        lightningBoltScript1 = Instantiate(lightningBolt.GetComponent<LightningBoltScript>());
        // Each bolt runs from a connect point on the boss to the matching drone's
        // posConnectMainBoss, so the bolt spans the gap between boss and drone.
        lightningBoltScript1.StartObject = posConnectDrone1;
        lightningBoltScript1.EndObject = droneLeftSpawn.posConnectMainBoss;

        lightningBoltScript2 = Instantiate(lightningBolt.GetComponent<LightningBoltScript>());
        lightningBoltScript2.StartObject = posConnectDrone2;
        lightningBoltScript2.EndObject = droneRightSpawn.posConnectMainBoss;
    }
    public override void ChangePattern()
    {
        base.ChangePattern();

        // The drones are re-initialized rather than re-spawned, with values read for typePattern
        // after base.ChangePattern has run.
        dataDroneBoss = new DataDroneBoss()
        {
            damage = dataBossMove.listPattern[typePattern].damage,
            firerate = dataBossMove.listPattern[typePattern].fireRate,
            numberBullet = dataBossMove.listPattern[typePattern].numberBulletInOneWay
        };
        droneLeftSpawn.Init(sceneController, posDroneLeft.position, dataDroneBoss);
        droneRightSpawn.Init(sceneController, posDroneRight.position, dataDroneBoss);
    }
    /// <summary>
    /// Left empty so the base gun-direction handling does not run for this boss.
    /// </summary>
    public override void HanderGunDirection()
    {
    }
    public override void UpdateState()
    {
        base.UpdateState();

        droneLeftSpawn.UpdateFrame();
        droneRightSpawn.UpdateFrame();
    }
    public override void Shoot()
    {
        base.Shoot();
    }
    #endregion
    #region Drone
    public void ShootNormalBullet()
    {
        droneLeftSpawn.Shoot();
        droneRightSpawn.Shoot();
    }
    #endregion
    public override void Die(bool canSpawnItem)
    {
        // The bolts are separate root instances, so they are hidden here explicitly along with the
        // drones.
        base.Die(canSpawnItem);

        //Die Drone
        droneLeftSpawn.gameObj.SetActive(false);
        droneRightSpawn.gameObj.SetActive(false);

        lightningBoltScript1.gameObject.SetActive(false);
        lightningBoltScript2.gameObject.SetActive(false);
    }
}
