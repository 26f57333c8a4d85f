/*
 * A rocket wave for the DFA boss that gets its launcher through events. InitOverride posts
 * GET_ROCKET_DFA_FAKE with itself and its gun slot, and the boss replies on SET_ROCKET_DFA_FAKE
 * with a fake rocket. The wave that sent the request reskins that rocket and launches it at once.
 * The fake rocket spawns the real rockets and then calls back, which reports the skill done to the
 * boss.
 */
using System;
using UnityEngine;
using static VSCFG;

/// <summary>
/// This one object serves as both request and reply: the wave fills sender and indexPosGun, and the
/// boss fills rocketFake.
/// </summary>
public class DataSendRocketFake
{
    public DFAWaveRockets sender;
    public RocketDFAFake rocketFake;
    public int indexPosGun;
}

public class DFAWaveRockets : UbhBaseShot
{
    protected AbsBossHController boss;

    [SerializeField]
    protected InfoDFAWaveRocket infoUbh;

    RocketDFAFake rocketFake;
    bool isCanShoot;

    public override void Init(UnityEngine.Object character, int index)
    {
        base.Init(character, index);
        // Every wave listens on the same event, so replies are filtered by sender in
        // SetRocketFake.
        EventDispatcherExtension.RegisterListener(this, EventID.SET_ROCKET_DFA_FAKE, (object param) =>
        {
            SetRocketFake((DataSendRocketFake)param);
        });
    }

    private void OnDestroy()
    {
        EventDispatcherExtension.RemoveListener(this, EventID.SET_ROCKET_DFA_FAKE, (object param) =>
        {
            SetRocketFake((DataSendRocketFake)param);
        });
    }

    private void SetRocketFake(DataSendRocketFake fake)
    {
        // Each reply reaches every wave; only the wave that posted the request acts on it.
        if (fake.sender != this)
        {
            return;
        }
        rocketFake = fake.rocketFake;
        rocketFake.ChangeSkin(infoUbh.typeRocket);
        isCanShoot = true;
        LaunchRocket();
    }
    public void InitOverride(InfoDFAWaveRocket info, int indexPosGun, AbsBossHController boss = null)
    {
        this.boss = boss;
        this.infoUbh = info;
        var data = new DataSendRocketFake();
        data.sender = this;
        data.indexPosGun = indexPosGun;
        EventDispatcherExtension.PostEvent(this, EventID.GET_ROCKET_DFA_FAKE, data);
    }

    public override void Shoot()
    {
        if (!isInit)
        {
            return;
        }
    }

    private void LaunchRocket()
    {
        rocketFake.SpawnRockeReal(infoUbh, () =>
        {
            // boss defaults to null in InitOverride, and in that case the done report is skipped.
            boss?.OnSkillInStateAttackDone();
        });

        if (infoUbh.typeRocket == TypeRocketDFA.Yellow)
        {
            AudioAssistant.Shot("Boss3_Launch_Yellow");
        }
        else
        {
            AudioAssistant.Shot("Boss3_Launch_Red_Blue");
        }

        isCanShoot = false;
    }
}
