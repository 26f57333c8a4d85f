/*
 * Adds the same pair of lightning-linked drones to a pattern-driven boss built on
 * AbsBossHController. InitBossH finishes the parent's pattern and weapon setup, then SetUpDrone
 * spawns the drones. Because the parent has just set typePattern to Pattern1, the drones get
 * Pattern1's damage, fire rate and bullet count. SetUpDrone also attaches follow components so the
 * first two attack slots track the drones' shot points. UpdateState ticks the drones after the
 * parent's attack and move update, and RocketHelios_Effect and RocketHelios_Animation react to
 * Helios rocket shots.
 */
using DigitalRuby.LightningBolt;
using UnityEngine;

public class BossHeliosH : AbsBossHController
{

    #region LazerBox
    #region Drone
    [Header("DRONE")]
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
    #region Effect
    [Header("Effect")]
    public GameObject[] effectGuns;
    #endregion

    public override void InitBossH()
    {
        base.InitBossH();
        SetUpDrone();
    }
    /// <summary>
    /// chuẩn bị
    /// </summary>
    public virtual void SetUpDrone()
    {
        droneLeftSpawn = Instantiate(droneLeft.GetComponent<DroneBoss>());
        droneRightSpawn = Instantiate(droneRight.GetComponent<DroneBoss>());

        dataDroneBoss = new DataDroneBoss()
        {
            damage = dataBossMove.listPattern[typePattern].damage,
            firerate = dataBossMove.listPattern[typePattern].fireRate,
            numberBullet = dataBossMove.listPattern[typePattern].numberBulletInOneWay
        };
        // Drone data is built only here. The parent's ChangePattern only updates the state
        // controller, so the drones keep these first-pattern values across pattern changes.
        droneLeftSpawn.Init(sceneController, posDroneLeft.position, dataDroneBoss);
        droneRightSpawn.Init(sceneController, posDroneRight.position, dataDroneBoss);


        droneLeftSpawn.SetParentPos(posDroneLeft);
        droneRightSpawn.SetParentPos(posDroneRight);


        //Add cho lazer
        lstSlotAttack[0].weapon.gameObject.AddComponent<FolowObject>().Init(droneLeftSpawn.bulletEnemyWaves.posShot, 500, 500);
        // As with slot 0 and the left drone, slot 1's weapon is made to follow the right drone's
        // shot point, so lstSlotAttack needs at least two entries.
        lstSlotAttack[1].weapon.gameObject.AddComponent<FolowObject>().Init(droneRightSpawn.bulletEnemyWaves.posShot, 500, 500);

        //Lazer
        lightningBoltScript1 = Instantiate(lightningBolt.GetComponent<LightningBoltScript>());
        lightningBoltScript1.StartObject = posConnectDrone1;
        lightningBoltScript1.EndObject = droneLeftSpawn.posConnectMainBoss;

        lightningBoltScript2 = Instantiate(lightningBolt.GetComponent<LightningBoltScript>());
        lightningBoltScript2.StartObject = posConnectDrone2;
        lightningBoltScript2.EndObject = droneRightSpawn.posConnectMainBoss;
    }

    public override void HanderGunDirection()
    {
    }
    public override void UpdateState()
    {
        base.UpdateState();

        droneLeftSpawn.UpdateFrame();
        droneRightSpawn.UpdateFrame();
    }

    public override void RocketHelios_Effect(int indexGun)
    {
        base.RocketHelios_Animation();
        // indexGun selects the effect object, so it must be a valid index into effectGuns.
        effectGuns[indexGun].SetActive(true);
    }
    public override void RocketHelios_Animation()
    {
        base.RocketHelios_Animation();
        aniController.Shoot(1, 0, false);
        aniController.AddShoot(1, 1, true);
    }

    #endregion

    public override void Die(bool canSpawnItem)
    {


        //Die Drone
        droneLeftSpawn.gameObj.SetActive(false);
        droneRightSpawn.gameObj.SetActive(false);

        lightningBoltScript1.gameObject.SetActive(false);
        lightningBoltScript2.gameObject.SetActive(false);

        // Drones and bolts are hidden before base.Die runs, the reverse of the order used in
        // BossHelios.
        base.Die(canSpawnItem);
    }
}
