/*
 * Missile gun that fires only while fever 1 is on. Init runs the base setup, whose SetBullet is
 * empty here, so bullet id, speed and damage keep their existing values. It then reads the bullet
 * count once, registers three animation clips, subscribes to bonus-level events and creates one
 * head and one body effect per muzzle. On the FEVER1 start event it shows the body effects and
 * plays the in clip after the fever change-state delay. On the FEVER1 end event it hides both
 * effects and plays the out clip after the same delay. Each volley plays the shoot clip and
 * launches homing missiles at random angles.
 */
using DG.Tweening;
using UnityEngine;

public class TempestGunBullet : MainGunBulletWave
{
    public Animation anim;
    public AnimationClip aniClipIn;
    public AnimationClip aniClipOut;
    public AnimationClip aniShoot;

    private const string ANI_CLIP_IN = "ANI_CLIP_IN";
    private const string ANI_CLIP_OUT = "ANI_CLIP_OUT";
    private const string ANI_CLIP_SHOOT = "ANI_CLIP_SHOOT";
    public GameObject[] fxBodyGun;

    public override void Init(Object character, int index)
    {
        base.Init(character, index);

        if (ship != null)
        {
            // Read once here; ShotCoroutine does not refresh it, and InitEffect sizes the effect
            // arrays from it.
            m_bulletNum = ship.infoParameterShip.GetNumberBullet(index);
        }

        IniAni();
        InitListenObserver();
        InitEffect();
    }

    public virtual void IniAni()
    {
        anim = gameObject.GetComponent<Animation>();
        anim.AddClip(aniClipIn, ANI_CLIP_IN);
        anim.AddClip(aniClipOut, ANI_CLIP_OUT);
        anim.AddClip(aniShoot, ANI_CLIP_SHOOT);
    }

    public virtual void InitEffect()
    {
        // Needs a count of at least one, because fxBodyGun[0] is used below, and listPosShot must
        // hold one muzzle per bullet.
        effectGuns = new GameObject[m_bulletNum];
        fxBodyGun = new GameObject[m_bulletNum];
        for (int i = 0; i < m_bulletNum; i++)
        {
            effectGuns[i] = Instantiate(ship.itemVehicleController.effectVehicle.fxVehicle[IdEffectVehicle.FX_HEAD_GUN_TEMPEST]);
            effectGuns[i].transform.parent = listPosShot[i];
            effectGuns[i].transform.localPosition = Vector3.zero;
            effectGuns[i].SetActive(false);

            fxBodyGun[i] = Instantiate(ship.itemVehicleController.effectVehicle.fxVehicle[IdEffectVehicle.FX_BODY_GUN_TEMPEST]);
            // Body effects sit on the muzzle's parent, and head effects on the muzzle itself.
            fxBodyGun[i].transform.parent = listPosShot[i].parent;
            fxBodyGun[i].transform.localPosition = Vector3.zero;
            fxBodyGun[i].SetActive(false);
        }
        fxBodyGun[0].GetComponent<LightingFiver>().Init(POSITION_FX_LIGHTING_FIVER.RIGHT);
    }

    public virtual void InitListenObserver()
    {
        ship.scenePlayController.evenGamePlayManager.OnStartBonusLevel += (idBonus) =>
        {
            if (idBonus == IdBonusLevel.FEVER1)
            {
                for (int i = 0; i < m_bulletNum; i++)
                {
                    fxBodyGun[i].SetActive(true);
                }
                // The animation waits for the fever change-state time, while the body effects
                // switch on at once.
                CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState, () => { anim.Play(ANI_CLIP_IN); });
            }
        };

        ship.scenePlayController.evenGamePlayManager.OnEndBonusLevel += (idBonus) =>
        {
            if (idBonus == IdBonusLevel.FEVER1)
            {
                for (int i = 0; i < m_bulletNum; i++)
                {
                    effectGuns[i].SetActive(false);
                    fxBodyGun[i].SetActive(false);
                }
                CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState, () => { anim.Play(ANI_CLIP_OUT); });
            }
        };
    }
    

    public override void SetBullet()
    {
    }

    protected override bool IsAllowShot()
    {
        return ship.stateParameterShip.isFever1;
    }


    public override void ShotCoroutine()
    {
        if (m_bulletNum <= 0 || m_bulletSpeed <= 0f)
        {
            return;
        }

        if (m_shooting)
        {
            return;
        }

        m_shooting = true;

        // SetUpPositionBullet is skipped; bullets spawn straight from listPosShot.
        SetUpBullet();
    }

    public override void SetUpBullet()
    {
        anim.Play(ANI_CLIP_SHOOT);
        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet bullet = ScenePlayController.instance.poolManager.SpawnBullet((int) idWeapon);
            if (bullet == null)
            {
                break;
            }

            bullet.gameObject.SetActive(true);
            AudioAssistant.Shot("missile_lanuch");

            var eulerTrans = bullet.transform.eulerAngles;
            // Rotation and launch angle share one random value between -90 and 90 degrees.
            float randomAngle = Random.Range(-90f, 90f);
            eulerTrans.z = randomAngle;
            bullet.transform.eulerAngles = eulerTrans;

            bullet.transform.position = listPosShot[i].position;
            // Head flashes are not switched off between volleys; only the FEVER1 end handler hides
            // them.
            if (!effectGuns[i].activeInHierarchy)
            {
                effectGuns[i].SetActive(true);
            }

            Transform homingTarget = ScenePlayController.instance.GetRandomEnemy();
            ShotBullet(bullet, m_bulletSpeed, randomAngle, true, homingTarget, 210f);

            FinishedShot();
        }
    }
}
