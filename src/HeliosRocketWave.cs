/*
 * A missile barrage for the Helios boss. Shoot plays a launch animation and waits 1.5 s. Then,
 * fireRate seconds apart, it fires once per entry in laneWarning from the next head gun in turn
 * and starts a lane warning, and it reports the skill done after the last rocket. Each warning
 * appears timeWarning seconds before timeDelayWaiting has passed. The lane is either the listed
 * one or, with isRandomLand, a random lane or the player's lane. The pooled WarningMissileBoss
 * then handles the explosion and the damage.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using static VSCFG;

public class HeliosRocketWave : UbhBaseShot
{
    public GameObject[] effectGuns;

    [SerializeField]
    private AnimationClip warning;

    private AbsBossController boss;
    private PatternWithNumberRocket rocketShoot;
    private bool isFollowingPlayer;
    private Transform mTransShip;
    private LaneRacingController laneRacingController;
    private Vector2 tempPosWarning;
    private int indexHeadGunCurrent = 0;
    private Lane laneSpawnOld;
    private InfoHeliosRocketWave infoUbh;
    /// <summary>
    /// These are the candidates for a random lane, filled in Init with LANE_1 to LANE_5.
    /// </summary>
    private List<Lane> listLaneRamdomTemp = new List<Lane>(5);
    public override void Init(UnityEngine.Object character, int index)
    {
        base.Init(character, index);
        boss = (AbsBossController)character;
        mTransShip = boss.sceneController.shipController.mtrans;
        laneRacingController = boss.sceneController.laneRacingController;
        rocketShoot = ((DataBossHelios)boss.dataBossMove).rockShoots;
        // Whether random lanes follow the player is read once, for the pattern active at Init.
        isFollowingPlayer = rocketShoot[boss.typePattern].followingPlayer;
        tempPosWarning = Vector2.zero;
        indexHeadGunCurrent = 0;
        // OUT_LEFT is not among the candidates, so the first random pick can be any lane.
        laneSpawnOld = Lane.OUT_LEFT;
        listLaneRamdomTemp.Add(Lane.LANE_1);
        listLaneRamdomTemp.Add(Lane.LANE_2);
        listLaneRamdomTemp.Add(Lane.LANE_3);
        listLaneRamdomTemp.Add(Lane.LANE_4);
        listLaneRamdomTemp.Add(Lane.LANE_5);
    }

    /// <summary>
    /// This must run before Shoot, since the coroutine reads infoUbh.
    /// </summary>
    public void InitOverride(InfoHeliosRocketWave info, int indexPosGun, AbsBossHController boss = null)
    {
        this.infoUbh = info;
        this.boss = boss;
    }

    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
        StartCoroutine(ShotCoroutine());
    }

    private IEnumerator ShotCoroutine()
    {
        m_bulletNum = 2;
        int numberRocket = infoUbh.laneWarning.Count;
        ((AbsBossHController)boss).RocketHelios_Animation();
        AudioAssistant.Shot("boss2_prelaunch");
        yield return Yielders.Get(1.5f);
        for (int i = 0; i < numberRocket; ++i)
        {
            // Head guns are used in rotation. With totalGun 3 and a start of 0 after Init, rockets
            // use guns 1, 2, 0, 1, and so on.
            indexHeadGunCurrent = indexHeadGunCurrent == infoUbh.totalGun - 1 ? 0 : indexHeadGunCurrent + 1;
            ((AbsBossHController)boss).RocketHelios_Effect(indexHeadGunCurrent);
            AudioAssistant.Shot("boss2_launch");
            // Warnings run as separate coroutines, so each delay counts from its own launch and
            // the loop does not wait for them.
            StartCoroutine(SpawnWarning(infoUbh.timeDelayWaiting, infoUbh.laneWarning[i]));
            yield return Yielders.Get(infoUbh.fireRate);
        }
        boss.aniController.Shoot(1, 2);
        ((AbsBossHController)boss).OnSkillInStateAttackDone();
    }

    private GameObject warningRocket;
    private float timeDelayReality;
    private WarningMissileBoss warningMissileBoss;
    private Lane laneWarning;
    private IEnumerator SpawnWarning(float timeDelay, Lane _laneWarning)
    {
        // The warning shows timeWarning seconds before the hit. timeDelay 3 with timeWarning 1
        // waits 2 s, and a timeWarning larger than timeDelay shows the warning at once.
        timeDelayReality = timeDelay - infoUbh.timeWarning;
        if (timeDelayReality < 0f) timeDelayReality = 0f;
        yield return Yielders.Get(timeDelayReality);
        if (!infoUbh.isRandomLand)
        {
            laneWarning = _laneWarning;
            // laneSpawnOld is updated in both branches, so the next random pick avoids the lane
            // just used.
            laneSpawnOld = laneWarning;
        }
        else
        {
            laneWarning = RandomLane(laneSpawnOld);
            laneSpawnOld = laneWarning;
        }
        warningRocket = boss.sceneController.poolManager.SpawnGameObj(10);
        if (warningRocket == null)
        {
            yield break;
        }
        warningMissileBoss = warningRocket.GetComponent<WarningMissileBoss>();
        warningRocket.gameObject.SetActive(true);
        tempPosWarning.x = laneRacingController.GetPosLane(laneWarning).x;
        // The warning sits at the lane's x, 0.5 units above the ship's yStartShoot.
        tempPosWarning.y = mTransShip.GetComponent<AbsVehicleController>().yStartShoot + 0.5f;
        warningMissileBoss.SetUpParameter(laneWarning, infoUbh.timeWarning, infoUbh.Damage, boss.dataEnemy);
        warningMissileBoss.Init(tempPosWarning);
        AudioAssistant.Shot("missile_warn");
    }


    public virtual Lane RandomLane(Lane laneSpawnOld)
    {
        Lane lane;
        if (isFollowingPlayer)
        {
            // Following mode targets the lane under the ship, even if that repeats the previous
            // lane.
            lane = (Lane)boss.sceneController.detechWhereCol.DetectWhereLane(boss.sceneController.shipController.mtrans.position.x);
        }
        else
        {
            // The draw repeats until the lane differs from the previous one; with five candidates,
            // a different lane is always available.
            do
            {
                lane = listLaneRamdomTemp[UnityEngine.Random.Range(0, listLaneRamdomTemp.Count)];
            }
            while (lane == laneSpawnOld);
        }
        return lane;
    }
}
