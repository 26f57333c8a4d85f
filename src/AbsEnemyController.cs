/*
 * Base behaviour for every pooled enemy, run from spawn to death. InitFisrt runs once per pooled
 * instance and caches components and the state controller. Init runs on each spawn and loads that
 * spawn's numbers, sprite and effects. UpdateState is called from outside each frame and passes
 * the call to the state controller while the enemy is live. Damage goes HP, then Die, which may
 * drop items, explode and report missions, then DisactiveEnemy, whose SetActive(false) fires
 * OnDisable and returns the instance to its pool in dicPoolEnemy under its id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
public class AbsEnemyController : MonoBehaviour, IHealth
{
    [HideInInspector]
    public InfoParameterEnemy infoParameter;

    /// <summary>
    /// Per-spawn flags, cleared by stateParameter.Init during each Init.
    /// </summary>
    public StateParameterEnemy stateParameter;
    /// <summary>
    /// Health bar object: hidden at spawn and shown by the first call to HP.
    /// </summary>
    public GameObject go_HP;
    [HideInInspector]
    public UserProfileController userProfile;
    protected DataResource dataResource;


    public int id
    {
        get; set;
    }


    /// <summary>
    /// True from the end of Init until DisactiveEnemy; it gates UpdateState and the return to the
    /// pool in OnDisable.
    /// </summary>
    protected bool isInit;
    public PublicInfoEnemy publicInfoEnemy;
    public AbsWeaponController weaponController;
    public Transform mTransGun;
    [HideInInspector]
    public float m_AngleGun;
    [HideInInspector]
    public bool canUpdateAngleGun;
    [HideInInspector]
    public DataEnemy dataEnemy;
    [HideInInspector]
    public float yPosIfNotDelay;
    [HideInInspector]
    public GameObject fxDroneFreeze;


    protected virtual void OnEnable()
    {

    }

    /// <summary>
    /// Before the first Init, isInit is false, so a disable at that point is not stored in the
    /// pool.
    /// </summary>
    protected virtual void OnDisable()
    {
        if (!isInit)
            return;
        sceneController.poolManager.dicPoolEnemy[id].Store(this);

    }

    /// <summary>
    /// Both colliders get this event, so OnColliderEnemy runs once from each side of a collision.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            OnColliderEnemy(collision);
        }
    }

    public AbsStateEnemyController stateController
    {
        get; set;
    }
    public virtual void UpdateState()
    {
        if (!isInit)
            return;
        stateController.UpdateState();

    }
    public GameObject mGameObj
    {
        get; set;
    }
    public Transform mTrans
    {
        get; set;
    }
    public BoxCollider2D mBoxs
    {
        get; set;
    }

    public Spline lineMove
    {
        get;
        set;
    }
    
    public ScenePlayController sceneController
    {
        get;
        set;
    }
    /// <summary>
    /// One-time setup per pooled instance: it caches components, builds fresh parameter objects and
    /// creates the state controller through InitConstant.
    /// </summary>
    public virtual void InitFisrt(int id)
    {
        this.id = id;
        mGameObj = gameObject;
        mTrans = transform;
        mBoxs = GetComponent<BoxCollider2D>();
        infoParameter = new InfoParameterEnemy();
        stateParameter = new StateParameterEnemy();
        userProfile = DataController.instance.UserProfile;
        dataResource = DataController.instance.dataResource;
        if (publicInfoEnemy != null)
        {
            publicInfoEnemy.InitFirst();
        }
        InitConstant();
    }
    /// <summary>
    /// Adds the state-machine component; subclasses override this to use a different controller
    /// type.
    /// </summary>
    public virtual void InitConstant()
    {
        stateController = mGameObj.AddComponent<StateEnemyNormalController>();
        stateController.enemyController = this;
        stateController.InitFisrt();
    }
    /// <summary>
    /// Per-spawn setup. InitData has to run before stateParameter, stateController and the speed
    /// keys, because they read dataEnemy.
    /// </summary>
    public virtual void Init(ScenePlayController sceneController, Vector3 posStart)
    {
        this.sceneController = sceneController;
        mTrans.position = posStart;
        yPosIfNotDelay = posStart.y;
        InitData();
        InitFx();
        stateParameter.Init(this);
        stateController.Init();
        sceneController.stepMoveEnemyManager.AddKeySpeedMove(dataEnemy.speedMove);
        sceneController.stepMoveEnemyManager.AddKeySpeedGrowMove(dataEnemy.speedMoveGrowFollowGameSpeed);
        if (go_HP != null)
        {
            go_HP.SetActive(false);
        }
        if (publicInfoEnemy != null)
        {
            publicInfoEnemy.Init();
        }
        // sprite enemy
        int idVehicleSelect = userProfile.dataPlayer.idVehicleSelect;

        // The sprite table is keyed by enemy id; HASH_ID_VEHICLE maps the player's selected
        // vehicle to an index into that enemy's spriteVehicle list.
        if (dataResource.spriteEnemys.ContainsKey((IdEnemy)id))
        {
            int idSprite = DataConfig.HASH_ID_VEHICLE[idVehicleSelect];
            publicInfoEnemy.SetSprite(dataResource.spriteEnemys[(IdEnemy)id].spriteVehicle[idSprite]);
        }
        // A head light is set only when there is an entry for both this enemy and the selected
        // vehicle.
        if (dataResource.headLights.ContainsKey((IdEnemy)id) && dataResource.headLights[(IdEnemy)id].ContainsKey((IdVehicle)idVehicleSelect))
        {
            publicInfoEnemy.SetHeadLight(dataResource.headLights[(IdEnemy)id][(IdVehicle)idVehicleSelect]);
        }

        // An enemy that spawns while the ship is boosting with freeze gets the freeze effect
        // straight away.
        if (sceneController.shipController.stateParameterShip.isBoostingFreeze)
        {
            AddEffectDroneFreeze();
        }
        canUpdateAngleGun = true;
        // Set last, so UpdateState does nothing until all of the setup above has finished.
        isInit = true;
    }


    public virtual void InitData()
    {
        // The enemy id is mapped to its row in the shared list of enemy configs.
        int idInArray = DataConfigInGame.HASH_ID_ENEMY_TO_FILE_CONFIG[id];
        dataEnemy = sceneController.dataResource.listDataEnemies[idInArray];
        infoParameter.Init(this, dataEnemy);
    }
    public virtual void InitFx()
    {

    }
    public virtual void PlaySoundAppear()
    {
        stateParameter.playedSound = true;
    }
    public virtual void Shoot()
    {
        canUpdateAngleGun = false;
    }


    /// <summary>
    /// Subtracts damage and refreshes the bar. The isDie guard makes Die and SoundDie run once,
    /// even if more hits keep driving hp below zero.
    /// </summary>
    public virtual void HP(float damage, bool canSpawnItem = true)
    {

        if (go_HP != null)
        {
            if (!go_HP.activeInHierarchy)
                go_HP.SetActive(true);
        }

        infoParameter.hp -= damage;
        if (publicInfoEnemy != null)
        {
            publicInfoEnemy.SetHP(infoParameter.hpMax, infoParameter.hp);
        }

        // Example: hp 30 and a hit of 50 leaves -20, so isDie is set and Die runs; the next hit
        // lowers hp further but skips this block.
        if (!stateParameter.isDie)
        {
            if (infoParameter.hp <= 0)
            {
                stateParameter.isDie = true;
                Die(canSpawnItem);
                SoundDie();
            }
        }

    }
    public virtual void Die(bool canSpawnItem)
    {
        // Drops, the explosion and mission updates happen only when y is strictly inside
        // ±sizeCamZoomOut. With 10, a death at y = 12 just deactivates the enemy with no effects
        // or credit.
        if (mTrans.position.y < sceneController.cameraController.sizeCamZoomOut)
        {
            if (mTrans.position.y > -sceneController.cameraController.sizeCamZoomOut)
            {
                if (canSpawnItem)
                {
                    SpawnItem(mTrans.position);
                }
                ExplodeEnemy(mTrans.position);

                UpdateJob();
            }

        }

        // Runs for every death, on or off screen.
        DisactiveEnemy();
    }


    /// <summary>
    /// Reports the kill and its score, then sends the plain destroy keys and the keys that depend
    /// on the ship's state.
    /// </summary>
    public virtual void UpdateJob() 
    {
        sceneController.evenGamePlayManager.OnEnemyDie(this, infoParameter.scoreForVehilce);
        sceneController.evenGamePlayManager.UpdateJobData(JobKey.DESTROY_VEHICLE);
        sceneController.evenGamePlayManager.UpdateJobData(JobKey.DESTROY_ENEMY);

        //  ((player order 1) has below 50% hit point)
        if (sceneController.shipController.infoParameterShip.IsHpBelow50Percent)
        {
            sceneController.evenGamePlayManager.UpdateJobData(JobKey.DESTROY_ENEMY_WHEN_P1_BELOW_50_PERCENT_HIT_POINT);
        }
        
        
        // The drone count is read again for each check, and each count matches only one of the two
        // job keys.
        if (sceneController.shipController.publicInfo.GetDroneNumber() == 1)
        {
            sceneController.evenGamePlayManager.UpdateJobData(JobKey.DESTROY_1_ENEMY_WHEN_1_DRONE);
        }

        if (sceneController.shipController.publicInfo.GetDroneNumber() == 2)
        {
            sceneController.evenGamePlayManager.UpdateJobData(JobKey.DESTROY_ENEMY_WHILE_2_DRONE_ATTACK);
        }
    }
    /// <summary>
    /// Ends the current state, removes the enemy from the scene's live list and stops the state
    /// machine before the object is disabled.
    /// </summary>
    public virtual void DisactiveEnemy()
    {
        if (fxDroneFreeze!=null)
            fxDroneFreeze.SetActive(false);
        stateController.currentState.EndState();
        sceneController.listEnemyController.Remove(this);
        stateController.StopStateController();
        // SetActive(false) fires OnDisable while isInit is still true, so the enemy is put back in
        // the pool; clearing isInit before this line would skip that.
        mGameObj.SetActive(false);
        isInit = false;
    }
    public virtual void ExplodeEnemy(Vector3 v3Position)
    {
        // Takes an explosion particle from the pool, registers it with the scene's object list and
        // plays it at the given position.
        GameObject gbParticleEnemy = sceneController.poolManager.SpawnGameObj((int)PoolingGameObject.PARTICLE_ENEMY);
        sceneController.listObjectController.Add(gbParticleEnemy.GetComponent<AbsObjectController>());
        gbParticleEnemy.GetComponent<PS_Enemy>().Init(v3Position, dataEnemy);
        gbParticleEnemy.SetActive(true);
        AudioAssistant.Shot("explode");
    }

    public virtual void SoundDie()
    {

    }
    /// <summary>
    /// Turns the gun toward the ship every call until Shoot freezes it; enemies with no mTransGun
    /// skip this.
    /// </summary>
    public virtual void HanderGunDirection()
    {

        if (mTransGun == null)
        {
            return;
        }
        if (!canUpdateAngleGun)
        {
            return;
        }

        Vector3 directionAngle = mTransGun.transform.position - sceneController.shipController.transform.position;
        // Example: gun straight above the ship gives direction (0, d), Atan2 gives 90, plus 90
        // makes 180, and the rotation becomes 360, the same as 0.
        m_AngleGun = Mathf.Atan2(directionAngle.y, directionAngle.x) * Mathf.Rad2Deg + 90;
        mTransGun.transform.rotation = Quaternion.AngleAxis(m_AngleGun + 180, Vector3.forward);


    }

    /// <summary>
    /// Each of numberItemSpawn rolls walks itemSpawnPercent and adds weights until the roll falls
    /// below the running total. Example: FEVER 0.2 and COIN 0.3 with a roll of 0.35 picks COIN.
    /// </summary>
    public virtual void SpawnItem(Vector3 posSpawn)
    {
        float percentRamdom;
        float currentPercent = 0;
        bool hasBoss = sceneController.spawnEnemyController.HasBoss();
        for (int i = 0; i < infoParameter.numberItemSpawn; i++)
        {
            percentRamdom = UnityEngine.Random.Range(0f, 1f);
            currentPercent = 0;
            foreach (KeyValuePair<IdItemInGame, float> iPercent in infoParameter.itemSpawnPercent)
            {
                currentPercent += iPercent.Value;
                if (percentRamdom < currentPercent)
                {
                    // While a boss is present, a FEVER pick is skipped; the total keeps growing,
                    // so the next entry in order is dropped instead.
                    if (iPercent.Key == IdItemInGame.FEVER && hasBoss)
                    {
                        continue;
                    }
                    else if (iPercent.Key == IdItemInGame.NONE)
                    {
                        // NONE ends this roll with no drop.
                        break;
                    }
                    // With several drops the position is jittered each time, and the jitter builds
                    // up because posSpawn is changed in place.
                    if (infoParameter.numberItemSpawn > 1)
                    {
                        posSpawn.x += UnityEngine.Random.Range(-1f, 1f);
                        posSpawn.y += UnityEngine.Random.Range(-1.5f, 1.5f);
                    }
                    sceneController.itemController.SpawnItem(iPercent.Key, posSpawn, this);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Needs an effect anchor on publicInfoEnemy. The effect is parented to the enemy so it moves
    /// with it.
    /// </summary>
    public void AddEffectDroneFreeze()
    {
        if (publicInfoEnemy != null && publicInfoEnemy.tranPositionEffect !=null)
        {
            fxDroneFreeze = sceneController.poolManager.SpawnGameObj((int)PoolingGameObject.PLAY_SHIP_NITROUS);
            sceneController.listObjectController.Add(fxDroneFreeze.GetComponent<AbsObjectController>());
            fxDroneFreeze.GetComponent<PS_Enemy>().Init(publicInfoEnemy.tranPositionEffect.position);
            fxDroneFreeze.transform.SetParent(mTrans);
            fxDroneFreeze.SetActive(true);
        }
    }
    /// <summary>
    /// Only hides the effect; the reference stays set.
    /// </summary>
    public void RemoveEffectDroneFreeze()
    {
        if (fxDroneFreeze != null)
        {
            fxDroneFreeze.SetActive(false);
        }
    }
    /// <summary>
    /// The enemy with less hp takes 20000 damage. On a tie, each side deals the hit to the other
    /// collider.
    /// </summary>
    public virtual void OnColliderEnemy(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            if(other.GetComponent<AbsEnemyController>().infoParameter.hp > infoParameter.hp)
            {
                HP(20000);
            } else
            {
                other.GetComponent<AbsEnemyController>().HP(20000);
            }
            
        }
    }
}
