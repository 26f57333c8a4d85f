/*
 * Base of the bosses. A boss loads its numbers from listDataBoss and its moves from
 * listDataBossMove (both through HASH_ID_BOSS_TO_FILE_CONFIG) and lives in the boss pool. Its
 * state machine is the StateBossController (or the kind's subclass) on its prefab, else the
 * default one. It takes no damage until StartPlay, which its move state calls once the boss has
 * come in (and while a shield keeps isStartPlay off). Damage is shown on the boss bar and may
 * change the attack pattern; the boss's death wins the run: it marks the boss defeated, makes the
 * player's car win and raises OnWin.
 */
using UnityEngine;
using Spine.Unity;

public class AbsBossController : AbsEnemyController
{
    [HideInInspector]
    public TypePattern typePattern;
    [HideInInspector]
    public DataBossState dataBossMove;
    public AniController aniController;

    [Header("Boss Effect")]
    [SpineSkin]
    [SerializeField]
    protected string skinBreak;
    public GameObject effectLowHp;
    public GameObject fxShield;
    public Collider2D mColliderShield;

    /// <summary>
    /// False while the boss comes in, while a shield is up and after death: hits do no damage.
    /// </summary>
    protected bool isStartPlay;

    /// <summary>
    /// The same object as the base stateController, typed for the boss patterns.
    /// </summary>
    public new StateBossController stateController
    {
        get { return (StateBossController)base.stateController; }
        set { base.stateController = value; }
    }

    public override void InitConstant()
    {
        StateBossController bossStateController = mGameObj.GetComponent<StateBossController>();
        if (bossStateController == null)
        {
            bossStateController = mGameObj.AddComponent<StateBossController>();
        }
        stateController = bossStateController;
        stateController.enemyController = this;
        stateController.InitFisrt();
    }

    public override void Init(ScenePlayController sceneController, Vector3 posStart)
    {
        isStartPlay = false;
        if (effectLowHp != null)
        {
            effectLowHp.SetActive(false);
        }
        if (fxShield != null)
        {
            fxShield.SetActive(false);
        }
        if (mColliderShield != null)
        {
            mColliderShield.enabled = false;
        }
        // The move state plays the skeleton from its first frame, so the animation is set up first.
        if (aniController != null)
        {
            aniController.Init();
        }
        base.Init(sceneController, posStart);
        // The waves read the boss's numbers, which base.Init has just loaded.
        if (weaponController != null)
        {
            weaponController.InitBullet(this);
        }
        ResultCollection.Instance.meetBoss = true;
        RaiseHPChange();
    }

    public override void InitData()
    {
        int idInArray = DataConfigInGame.HASH_ID_BOSS_TO_FILE_CONFIG[id];
        dataEnemy = sceneController.dataResource.listDataBoss[idInArray];
        dataBossMove = sceneController.dataResource.listDataBossMove[idInArray];
        infoParameter.Init(this, dataEnemy);
        typePattern = TypePattern.Pattern1;
    }

    /// <summary>
    /// Called by the move state once the boss is in place: from now on it can be hurt.
    /// </summary>
    public virtual void StartPlay()
    {
        isStartPlay = true;
    }

    /// <summary>
    /// Hands the current pattern to the state machine, which moves the boss by it.
    /// </summary>
    public virtual void ChangePattern()
    {
        stateController.SetIndexPattern(typePattern);
    }

    public override void HP(float damage, bool canSpawnItem = true)
    {
        if (!isStartPlay)
            return;
        base.HP(damage, canSpawnItem);
        RaiseHPChange();
        if (!stateParameter.isDie)
        {
            HPHandle();
        }
    }

    /// <summary>
    /// Moves on to each next pattern whose share of hp (percentHpChangePattern) the boss has fallen
    /// to; on a change the boss shows its broken skin and low-hp effect.
    /// </summary>
    protected virtual void HPHandle()
    {
        if (dataBossMove == null || dataBossMove.percentHpChangePattern == null)
            return;
        float percentHp = infoParameter.hp / infoParameter.hpMax;
        TypePattern nextPattern = typePattern + 1;
        bool isChanged = false;
        while (dataBossMove.percentHpChangePattern.ContainsKey(nextPattern) && dataBossMove.listPattern.ContainsKey(nextPattern)
            && percentHp <= dataBossMove.percentHpChangePattern[nextPattern])
        {
            typePattern = nextPattern;
            nextPattern = typePattern + 1;
            isChanged = true;
        }
        if (!isChanged)
            return;
        ChangePattern();
        if (aniController != null && !string.IsNullOrEmpty(skinBreak))
        {
            aniController.ChangeSkin(skinBreak);
        }
        if (effectLowHp != null)
        {
            effectLowHp.SetActive(true);
        }
        AudioAssistant.Shot("explode");
    }

    private void RaiseHPChange()
    {
        if (sceneController.evenGamePlayManager.OnBossHPChange != null)
        {
            sceneController.evenGamePlayManager.OnBossHPChange(infoParameter.hpMax, Mathf.Max(infoParameter.hp, 0));
        }
    }

    /// <summary>
    /// Freezes the gun's angle and fires the boss's weapon, if it has one.
    /// </summary>
    public override void Shoot()
    {
        base.Shoot();
        if (weaponController != null)
        {
            weaponController.Shoot();
        }
    }

    /// <summary>
    /// A boss whose gun is a skeleton bone has no mTransGun: it aims from its body.
    /// </summary>
    public override void HanderGunDirection()
    {
        if (mTransGun != null)
        {
            base.HanderGunDirection();
            return;
        }
        if (!canUpdateAngleGun)
            return;
        Vector3 directionAngle = mTrans.position - sceneController.shipController.transform.position;
        m_AngleGun = Mathf.Atan2(directionAngle.y, directionAngle.x) * Mathf.Rad2Deg + 90;
    }

    public override void Die(bool canSpawnItem)
    {
        base.Die(canSpawnItem);
        isStartPlay = false;
        ResultCollection.Instance.hasDefeatedBoss = true;
        sceneController.shipController.Win();
        if (sceneController.evenGamePlayManager.OnWin != null)
        {
            sceneController.evenGamePlayManager.OnWin();
        }
    }

    /// <summary>
    /// Bosses go back to the boss pool, not the enemy pool.
    /// </summary>
    protected override void OnDisable()
    {
        if (!isInit)
            return;
        sceneController.poolManager.dicPoolBoss[id].Store(this);
    }
}
