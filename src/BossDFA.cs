/*
 * Drives a boss that escalates as its health drops and brokers fake rockets for its rocket waves.
 * ActiveEffectPattern pairs each HP ratio threshold from the attack data with an action through
 * Helper.StartAction: a skin change, a timed shield, or extra smoke and low-HP effects. HPHandle
 * defers each pattern change until the current attack state stops running. When a rocket wave
 * posts a request with its gun slot, the boss answers with the matching fake rocket from
 * rocketsFake. Machine gun shots are also forwarded to the DFA animation controller.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using static VSCFG;
public class BossDFA : AbsBossHController
{
    [SerializeField]
    private List<RocketDFAFake> rocketsFake;
    [Header("EFFECT")]
    public GameObject smokeFX;
    public GameObject smokeFireFX;
    public GameObject weaknessFX;

    [Header("Shield")]
    [SerializeField]
    protected float durationShield_Pattern_3 = 4f;

    [SerializeField]
    protected float durationShield_Pattern_5 = 4f;

    [SerializeField]
    protected float durationShield_Pattern_7 = 4f;

    protected override void OnEnable()
    {
        base.OnEnable();
        // The top-right screen corner in world space, raised by 3 units, sets the height the boss
        // must drop to before the appear sound plays.
        Vector3 PosScreen_Y = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        PosScreen_Y.y += 3;

        StartCoroutine(Helper.StartAction(() =>
        {
            AudioAssistant.Shot("Boss3_Appear");
        }, () =>
        {
            return transform.position.y <= PosScreen_Y.y;
        }));
    }

    protected override void ResetObject()
    {
        base.ResetObject();

        smokeFX.SetActive(false);
        smokeFireFX.SetActive(false);

        weaknessFX.SetActive(false);
    }


    #region Effect
    protected virtual void ActiveShield(bool isActive, float duration)
    {
        // The delayed switch-off call can arrive after the object is destroyed; Unity's overloaded
        // == makes a destroyed object compare equal to null, so this returns early.
        if (this == null)
        {
            return;
        }
        // isStartPlay is false while the shield is up and becomes true again when the shield
        // drops.
        isStartPlay = !isActive;
        if (fxShield != null)
        {
            fxShield.SetActive(isActive);
        }
        if (mColliderShield != null)
        {
            mColliderShield.enabled = isActive;
        }
        // Turning the shield on schedules its own switch-off after duration seconds; that call
        // passes false, so it does not schedule another one.
        if (isActive)
        {
            Helper.StartActionNotUseCorutines(() =>
            {
                ActiveShield(false, duration);
            }, duration);
        }
    }
    protected override void ActiveEffectPattern()
    {
        base.ActiveEffectPattern();

        // The thresholds are copied into locals here, so the conditions below compare against the
        // values read at this moment.
        float percentP3 = infoAttack.DataBossAttack[TypePattern.Pattern3].percentHP;
        float percentP4 = infoAttack.DataBossAttack[TypePattern.Pattern4].percentHP;
        float percentP5 = infoAttack.DataBossAttack[TypePattern.Pattern5].percentHP;
        float percentP6 = infoAttack.DataBossAttack[TypePattern.Pattern6].percentHP;
        float percentP7 = infoAttack.DataBossAttack[TypePattern.Pattern7].percentHP;
        // Each threshold is a fraction of max HP. For example, with hpMax 1000 and percentP3 0.7,
        // the Pattern3 skin and shield come on once hp is 700 or less.
        StartCoroutine(Helper.StartAction(() =>
        {
            var dfaAniController = aniController as BossDFAAniController;
            dfaAniController.ChangeSkinAnim(TypePattern.Pattern3);
            ActiveShield(true, durationShield_Pattern_3);
        }, () =>
        {
            return infoParameter.hp / infoParameter.hpMax <= percentP3;
        }));
        StartCoroutine(Helper.StartAction(() =>
        {
            smokeFX.SetActive(true);
        }, () =>
        {
            return infoParameter.hp / infoParameter.hpMax <= percentP4;
        }));
        StartCoroutine(Helper.StartAction(() =>
        {
            var dfaAniController = aniController as BossDFAAniController;
            dfaAniController.ChangeSkinAnim(TypePattern.Pattern5);
            ActiveShield(true, durationShield_Pattern_5);
        }, () =>
        {
            return infoParameter.hp / infoParameter.hpMax <= percentP5;
        }));
        StartCoroutine(Helper.StartAction(() =>
        {
            smokeFireFX.SetActive(true);
            effectLowHp.SetActive(true);
            AudioAssistant.Shot("explode");
        }, () =>
        {
            return infoParameter.hp / infoParameter.hpMax <= percentP6;
        }));
        StartCoroutine(Helper.StartAction(() =>
        {
            // Pattern7 only raises the shield and keeps the current skin.
            ActiveShield(true, durationShield_Pattern_7);
        }, () =>
        {
            return infoParameter.hp / infoParameter.hpMax <= percentP7;
        }));
    }

    #endregion

    public override void StartPlay()
    {
        base.StartPlay();
        weaknessFX.SetActive(true);
    }

    protected override void HPHandle()
    {
        // No pattern follows the last one, so HP checks stop once typePattern reaches numPattern -
        // 1.
        if (typePattern >= (TypePattern)numPattern - 1)
        {
            return;
        }

        TypePattern nextPattern = typePattern + 1;
        // isCheckChangePattern is cleared right after scheduling, so later HP updates do not queue
        // a second change. The deferred action waits for isStateRunning to be false, then changes
        // pattern and re-arms the check.
        if (isCheckChangePattern && infoParameter.hp / infoParameter.hpMax <= infoAttack.DataBossAttack[nextPattern].percentHP)
        {
            StartCoroutine(Helper.StartAction(() =>
            {
                ChangePatternOverride();
                ChangePattern();
                isCheckChangePattern = true;
            }, () =>
            {
                return !isStateRunning;
            }));
            isCheckChangePattern = false;
        }
    }


    public override void InitBossH()
    {
        // Every rocket wave's request arrives here and is answered with that wave's fake rocket.
        EventDispatcherExtension.RegisterListener(this, EventID.GET_ROCKET_DFA_FAKE, (object param) =>
        {
            PostEventSetRocketFake((DataSendRocketFake)param);
        });
        base.InitBossH();
    }


    private void PostEventSetRocketFake(DataSendRocketFake data)
    {
        // Gun slots are offset by 5 from the list: indexPosGun 5 maps to rocketsFake[0] and 6 to
        // rocketsFake[1]. A slot below 5 or past the end of the list throws.
        data.rocketFake = rocketsFake[data.indexPosGun - 5];
        // The same data object goes back out, now carrying the rocket, and each wave checks sender
        // so that only the requesting wave uses it.
        EventDispatcherExtension.PostEvent(this, EventID.SET_ROCKET_DFA_FAKE, data);
    }

    public override void MachineGunDFA_Animation(float rateShoot, int idPosShoot)
    {
        base.MachineGunDFA_Animation(rateShoot, idPosShoot);
        var dfaAniController = aniController as BossDFAAniController;
        dfaAniController.ShootMachineAnim(rateShoot, idPosShoot);
    }
}
