/*
 * Runs the player ship: moves it from input, clamps it to the map edges, fires the normal and
 * advance weapons on timers, takes damage and handles death, revival, win and bonus-level
 * transitions. InitConstant must run before Init, because it creates the component references and
 * parameter objects that Init then initialises, and UpdateFrame does nothing until Init finishes.
 * Swipe events switch the ship between a standing and a shooting height and set Time.timeScale.
 * The game-play event manager's continue and bonus-level events reset state and pause firing.
 * Trigger collisions are routed to item pickup or enemy crash handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

[RequireComponent(typeof(DetectWhereLane))]
public class AbsVehicleController : MonoBehaviour, IHealth
{
    #region CONST

    public const string STRING_IS_TOUCHED = "isTouched";

    #endregion

    #region Trans

    public Transform mtrans { get; set; }

    public GameObject mGameObj { get; set; }

    public Rigidbody2D mRig2d { get; set; }

    public BoxCollider2D mCollider { get; set; }

    #endregion
    #region Data, Vehicle

    public int id;
    public InfoParameterVehicle infoParameterShip;
    public StateParameterVehicle stateParameterShip;
    [HideInInspector]
    public IVehicleUI vehicleUI;
    [HideInInspector]
    public AbsVehicleView vehicleView;
    public AbsVehicleAni anim;
    public Collider2D mBigCollider;
    public CircleCollider2D mColliderShield;
    public PublicInfoVehicle publicInfo;

    public AbsWeaponController weaponController;
    public AbsWeaponController weaponAdvanceController; //Advance weapon

    #endregion

    #region Controller

    [HideInInspector]
    public ScenePlayController scenePlayController;
    [HideInInspector]
    public SortLayer sortLayer;
    [HideInInspector]
    public ItemVehicleController itemVehicleController;
    [HideInInspector]
    public DetectWhereLane detectLane;

    #endregion

    #region Movement Main

    protected Vector3 posTarget = Vector3.zero;
    protected Vector3 posCurrent = Vector3.zero;
    /// <summary>
    /// X anchor for swipe movement. It is refreshed when a swipe ends, on death and on win, so each
    /// new swipe offsets from where the ship stopped.
    /// </summary>
    protected Vector3 posStartTouch = Vector3.zero;
    private Vector3 v3MoveTopDown;
    /// <summary>
    /// Used as the Lerp t; Vector3.Lerp clamps t to 1, so in swipe mode the ship snaps onto the
    /// target every frame.
    /// </summary>
    protected float timeShipMoveWhenSwipe = 100f;
    /// <summary>
    /// In touch mode the ship covers half of the remaining distance each frame.
    /// </summary>
    protected float timeShipMoveWhenTouch = 0.5f;
    /// <summary>
    /// Multiplies deltaTime for the vertical ease in MoveUpDown; PresentOnWin lowers it to 2 for a
    /// slower exit.
    /// </summary>
    public float speedMoveTopDown = 10f;
    /// <summary>
    /// Cleared on death and on win, after which Move receives a zero direction; OnPlayContinues
    /// sets it again.
    /// </summary>
    protected bool canMove = true;

    #endregion

    #region GunSide

    public GameObject sideGunLeft;
    public GameObject sideGunRight;
    public SpriteRenderer spGunSideHeaderLeft;
    public SpriteRenderer spGunSideHeaderRight;
    public Sprite[] spriteSideGunHeads;
    public Animation aniMainGun;
    public Animation aniSideGunLeft;
    public Animation aniSideGunRight;

    #endregion

    #region Top Down

    [HideInInspector]
    public float yStartStand;
    [HideInInspector]
    public float yStartShoot;

    #endregion

    #region Fever2

    public DragonFever2Controller dragonFever2Controller;

    #endregion

    /// <summary>
    /// Only "Item" counts as a pickup; both "Enemy" and "Trap" go through the same crash handling.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Item"))
        {
            OnColliderItem(collision);
        }
        else if (collision.gameObject.CompareTag("Enemy") || collision.gameObject.CompareTag("Trap"))
        {
            OnCollideEnemy(collision);
        }
    }

    protected bool isInit;

    protected bool isInitConstant;
    protected bool canShoot;
    /// <summary>
    /// Seconds accumulated since the last normal shot; Shoot resets it when a shot fires.
    /// </summary>
    protected float tempTimeCount;
    protected float tempAdvanceTimeCount;
    protected float tempTimeTurnOffEffect;
    /// <summary>
    /// Read once in InitConstant from the player profile; it scales the swipe offset in Move.
    /// </summary>
    private float sensitivityControl;

    #region Consumable

    /// <summary>
    /// Advance-weapon cycle timers: cooldown builds up first, then duration measures the firing
    /// window (see CanShootAdvance).
    /// </summary>
    protected float tempCoolDown;
    protected float tempDuration;

    #endregion

    /// <summary>
    /// Each call adds another SortLayer and AbsVehicleView, so this should run once per ship.
    /// SortLayer is added before vehicleView.Init, because the view looks that component up in its
    /// own Init.
    /// </summary>
    public virtual void InitConstant(int id)
    {
        this.id = id;
        isInitConstant = true;
        mtrans = transform;
        mGameObj = gameObject;
        mRig2d = mGameObj.GetComponent<Rigidbody2D>();
        mCollider = mGameObj.GetComponent<BoxCollider2D>();
        publicInfo = mGameObj.GetComponent<PublicInfoVehicle>();

        infoParameterShip = new InfoParameterVehicle();
        stateParameterShip = new StateParameterVehicle();

        sortLayer = gameObject.AddComponent<SortLayer>();
        itemVehicleController = gameObject.GetComponent<ItemVehicleController>();
        vehicleView = gameObject.AddComponent<AbsVehicleView>();
        detectLane = gameObject.GetComponent<DetectWhereLane>();
        vehicleUI = gameObject.GetComponent<IVehicleUI>();

        sensitivityControl = DataController.instance.UserProfile.dataPlayer.sensitivity;
        vehicleView.Init(this);
    }

    public virtual void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;

        // Same id-to-data mapping that AbsVehicleAni uses for its assets.
        int idData = DataConfig.HASH_ID_VEHICLE[id];
        ShopDataVehicle shopDataVehicle = DataController.instance.dataInput.GetShopDataVehicle(idData);

        infoParameterShip.Init(this, shopDataVehicle);
        stateParameterShip.Init(this);
        publicInfo.Init(this);
        anim.Init(scenePlayController, id);
        itemVehicleController.Init(this);
        detectLane.Init(this);
        vehicleUI.Init(this);
        weaponController.InitBullet(this);
        weaponAdvanceController.InitBullet(this);

        if (dragonFever2Controller != null)
        {
            dragonFever2Controller.InitFirst(scenePlayController);
        }

        SubscribeToPlayerInput();


        // Both heights derive from the camera's zoomed-in size; the shooting height sits 0.7 above
        // the standing height. Example: a size of 6 gives a stand y of -4.9 and a shoot y of -4.2.
        yStartStand = -scenePlayController.cameraController.sizeCamZoomIn + 1.1f;
        yStartShoot = -scenePlayController.cameraController.sizeCamZoomIn + 1.1f + 0.7f;
        // v3MoveTopDown.x is still 0 at this point, so the ship starts at x 0 and at standing
        // height. The swipe anchor is reset to match.
        v3MoveTopDown.y = yStartStand;
        mtrans.position = v3MoveTopDown;
        posTarget.y = mtrans.position.y;
        posStartTouch = Vector3.zero;
        InitListenObserver();
        // canShoot stays false until the configured game-start delay has passed.
        StartCoroutine(DelayShoot(DataController.instance.dataInput.timeStartGame));
        isInit = true;
    }

    private void InitListenObserver()
    {
        scenePlayController.evenGamePlayManager.OnPlayContinues += OnPlayContinues;
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += StartTempestLevel;
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += EndTempestLevel;

        // These lambdas run alongside the named handlers. They block firing during the transition:
        // for timeChangeState + 1 seconds when a bonus level starts, and for timeChangeState
        // seconds when it ends.
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += (IdBonusLevel idBonus) =>
        {
            canShoot = false;
            CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState + 1f, () =>
            {
                canShoot = true;
            });
        };

        scenePlayController.evenGamePlayManager.OnEndBonusLevel += (IdBonusLevel idBonus) =>
        {
            canShoot = false;
            CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState, () =>
            {
                canShoot = true;
            });
        };
    }

    IEnumerator DelayShoot(float timeDelay)
    {
        yield return Yielders.Get(timeDelay);
        canShoot = true;
    }

    /// <summary>
    /// Not a Unity message, so the scene must call it each frame. The order is: move, normal fire
    /// and gun animation, advance fire, fever 2 update, item timers, lane timing.
    /// </summary>
    public virtual void UpdateFrame()
    {
        if (!isInit)
        {
            return;
        }

        if (canMove)
        {
            Move(scenePlayController.playerInput.direction);
        }
        else
        {
            Move(Vector3.zero);
        }

        if (CanShoot())
        {
            Shoot();
            SetUpAnimationGunShoot(true);
        }
        else
        {
            SetUpAnimationGunShoot(false);
        }

        if (CanShootAdvance())
        {
            ShootAdvance();
        }

        if (stateParameterShip.isFever2)
        {
            dragonFever2Controller.UpdatFrame();
        }

        itemVehicleController.UpdateInfoItem();
        detectLane.Detect();
    }

    public virtual void UpdateWithTime()
    {

    }

    /// <summary>
    /// Swipe mode: target x = anchor + input x * sensitivity, with y held at its current value.
    /// Example: anchor 1, input -2, sensitivity 1.5 gives target x -2. Touch mode uses the input
    /// vector itself as the target position. Afterwards bounds, camera and vertical ease are
    /// applied in that order.
    /// </summary>
    private void Move(Vector3 direction)
    {
        posTarget.y = mtrans.position.y;
        switch (scenePlayController.typeControlShip)
        {
            case TypeControl.SWIPE:
                posTarget.x = posStartTouch.x + direction.x * sensitivityControl;
                mtrans.position = Vector3.Lerp(mtrans.position, posTarget, timeShipMoveWhenSwipe);
                break;
            case TypeControl.TOUCH:
                posTarget = direction;
                mtrans.position = Vector3.Lerp(mtrans.position, posTarget, timeShipMoveWhenTouch);
                break;
        }
        CheckEnforceBounds();
        MoveCamera();
        MoveUpDown();
    }

    /// <summary>
    /// Side markers are read by index: 0 is the left x limit, 1 the right, 3 the lower y limit and
    /// 2 the upper. The position is written back every call, even when no clamp happened.
    /// </summary>
    private void CheckEnforceBounds()
    {
        posCurrent = transform.position;
        if (posCurrent.x < scenePlayController.listDetectSideMap[0].transform.position.x
            || posCurrent.x > scenePlayController.listDetectSideMap[1].transform.position.x)
        {
            posCurrent.x = Mathf.Clamp(posCurrent.x, scenePlayController.listDetectSideMap[0].transform.position.x,
            scenePlayController.listDetectSideMap[1].transform.position.x);
        }
        if (posCurrent.y < scenePlayController.listDetectSideMap[3].transform.position.y
            || posCurrent.y > scenePlayController.listDetectSideMap[2].transform.position.y)
        {
            posCurrent.y = Mathf.Clamp(posCurrent.y, scenePlayController.listDetectSideMap[3].transform.position.y,
            scenePlayController.listDetectSideMap[2].transform.position.y);
        }

        mtrans.position = posCurrent;
    }


    /// <summary>
    /// The camera is left alone while boosting or in fever 1.
    /// </summary>
    public void MoveCamera()
    {
        if (stateParameterShip.isBoosting || stateParameterShip.isFever1)
            return;
        scenePlayController.cameraController.MoveCamera();
    }

    //==============================================================================================
    // GAMEPLAY ABOUT SHOOTING AMD GOTTEN DAMAGE BY ENEMY
    //==============================================================================================

    /// <summary>
    /// Shoot natural and fever 2
    /// </summary>
    public bool CanShoot()
    {
        // Requires the delay/transition flag, a selected input, and a ship that has neither won
        // nor died. While boosting, firing is allowed only after the boss has been met. This is
        // evaluated twice per frame, once directly and once through CanShootAdvance.
        if ((canShoot) && scenePlayController.playerInput.isSelected && !stateParameterShip.isWin && !stateParameterShip.isDie)
        {
            if (!stateParameterShip.isBoosting || stateParameterShip.isBoosting && ResultCollection.Instance.meetBoss)
            {
                return true;
            }
        }
        return false;
    }

    private bool playedAni = false;

    /// <summary>
    /// Fires once the accumulated time exceeds fireRateNormal and then restarts from 0. Example: a
    /// rate of 0.2 at 60 fps fires roughly every 12 to 13 frames.
    /// </summary>
    public virtual void Shoot()
    {
        tempTimeCount += Time.deltaTime;
        tempTimeTurnOffEffect += Time.deltaTime;

        if (tempTimeCount > infoParameterShip.fireRateNormal)
        {
            tempTimeCount = 0f;
            AudioAssistant.Shot("shoot");
            weaponController.Shoot();
        }

        if (tempTimeTurnOffEffect > infoParameterShip.fireRateNormal + 0.15f)
        {
            tempTimeTurnOffEffect = tempTimeCount;
        }
    }

    /// <summary>
    /// playedAni makes Play and Stop run only when the state changes, not on every frame.
    /// </summary>
    public virtual void SetUpAnimationGunShoot(bool play)
    {
        if (play)
        {
            if (!playedAni)
            {
                playedAni = true;
                aniMainGun.Play();
                aniSideGunLeft.Play();
                aniSideGunRight.Play();
            }
        }
        else
        {
            if (playedAni)
            {
                playedAni = false;
                aniMainGun.Stop();
                aniSideGunLeft.Stop();
                aniSideGunRight.Stop();
            }
        }
    }

    /// <summary>
    /// Shoot advance
    /// </summary>
    public virtual bool CanShootAdvance()
    {
        // The cycle timers below advance only while normal firing is allowed, so pausing fire also
        // pauses the advance cycle.
        if (!CanShoot())
        {
            return false;
        }

        // This local hides the canShoot field.
        bool canShoot = false;

        {	            //Active skill
            // Once tempCoolDown reaches advanceCoolDown, the window opens and tempDuration grows;
            // when that reaches advanceDuration, both reset. Example: cooldown 5 and duration 2
            // fire for 2 s out of about every 7 s of shooting.
            tempCoolDown += Time.deltaTime;
            if (tempCoolDown >= infoParameterShip.advanceCoolDown)
            {
                canShoot = true;
                tempDuration += Time.deltaTime;
                if (tempDuration >= infoParameterShip.advanceDuration)
                {
                    tempCoolDown = 0;
                    tempDuration = 0;
                    canShoot = false;
                }
            }
        }
        return canShoot;
    }

    public virtual void ShootAdvance()
    {
        // Same accumulate-and-reset pattern as Shoot, timed by advanceFireRate.
        tempAdvanceTimeCount += Time.deltaTime;
        if (tempAdvanceTimeCount > infoParameterShip.advanceFireRate)
        {
            tempAdvanceTimeCount = 0f;
            weaponAdvanceController.Shoot();
        }
    }

    //==============================================================================================
    // GAMEPLAY ABOUT SHOOTING AMD GOTTEN DAMAGE BY ENEMY
    //==============================================================================================

    #region HELPER

    /// <summary>
    /// THIS IS IMPORTANT
    /// when die and collide then this flow won't be received
    /// </summary>
    public virtual void HP(float damage, bool canSpawnItem = true)
    {
        // Ignored while boosting, in fever 1, after a win or after death, so the death sequence
        // below runs only once per life.
        if (stateParameterShip.isBoosting || stateParameterShip.isFever1
        || stateParameterShip.isWin || stateParameterShip.isDie)
        {
            return;
        }

        if (damage > 0)
        {
            // Runs before DoHP so the warning compares against the hp from before the hit.
            SoundLowHpWarning(damage);
        }

        infoParameterShip.DoHP(damage);
        // Caps hpCurrent at hpMax after DoHP.
        if (infoParameterShip.hpCurrent > infoParameterShip.hpMax)
        {
            infoParameterShip.hpCurrent = infoParameterShip.hpMax;
        }
        scenePlayController.evenGamePlayManager.OnPlayerHPChange(infoParameterShip.hpMax, infoParameterShip.hpCurrent);
        scenePlayController.evenGamePlayManager.OnPlayerAmorChange(infoParameterShip.amorMax, infoParameterShip.amor);
        if (infoParameterShip.hpCurrent <= 0)
        {
            // Order on death: flush the lane timers as job data, freeze the ship, raise OnDie
            // (which also stops input tilt in AbsVehicleAni), then spawn the explosion.
            detectLane.UpdateDataJob();
            StateDie();

            // Notify for other.
            scenePlayController.evenGamePlayManager.OnDie();
            Explosion();
        }
    }

    public virtual void SoundLowHpWarning(float damage)
    {
        // Triggers only when a hit crosses half of max hp from above. Example: max 100, current
        // 60, damage 15 ends at 45 and warns; a current of exactly 50 does not warn.
        if (infoParameterShip.hpCurrent > infoParameterShip.hpMax / 2 && infoParameterShip.hpCurrent - damage < infoParameterShip.hpMax / 2)
        {
            AudioAssistant.Shot("lowhp");
            scenePlayController.uiScenePlayManager.fxOverHit.SetActive(true);
        }
    }

    public virtual void StateDie()
    {
        // Anchors the swipe origin where the ship died, so movement after a continue starts from
        // there.
        posStartTouch = mtrans.position;
        stateParameterShip.isDie = true;
        canMove = false;
    }

    public virtual void Explosion()
    {
        // Takes pool entry 0, registers it with the scene's object list and places it at the ship
        // before activating it.
        GameObject psBulletDestroy = scenePlayController.poolManager.SpawnGameObj(0);
        scenePlayController.listObjectController.Add(psBulletDestroy.GetComponent<AbsObjectController>());
        psBulletDestroy.GetComponent<PS_Enemy>().Init(mtrans.position);
        psBulletDestroy.SetActive(true);
        AudioAssistant.Shot("crash");
    }

    /// <summary>
    /// Collision
    /// </summary>
    protected virtual void OnCollideEnemy(Collider2D other)
    {
        // Fever 1 ignores crashes entirely.
        if (stateParameterShip.isFever1)
            return;
        AbsEnemyController enemyController = other.GetComponent<AbsEnemyController>();

        // Without a boost, the ship takes the enemy's crashDamage, the enemy takes 20000, and the
        // camera shakes with the first preset. While boosting, only the enemy is hit. Both paths
        // report job id 204.
        if (!stateParameterShip.isBoosting)
        {
            HP(enemyController.infoParameter.crashDamage);
            enemyController.HP(20000f, false);
            ShakePreset proCamera2DShakePreset = ProCamera2DShake.Instance.ShakePresets[0];
            ProCamera2DShake.Instance.Shake(proCamera2DShakePreset);
        }
        else
        {
            enemyController.HP(20000f, true);
        }

        scenePlayController.evenGamePlayManager.UpdateJobData(204);
    }

    /// <summary>
    /// Item
    /// </summary>
    protected virtual void OnColliderItem(Collider2D other)
    {
        AbsItemInGame itemInGame = other.GetComponent<AbsItemInGame>();
        // The item is handed over by its id; its handling lives in ItemVehicleController.
        itemVehicleController.AddItem(itemInGame.id, itemInGame);
    }

    #endregion

    #region Top-Down

    /// <summary>
    /// function try to raise spaceship when swipe at the anywhere on screen.
    /// </summary>
    private void SwipeStarted(Vector3 v3PositionStarted)
    {
        // Ignored after a win or after death.
        if (stateParameterShip.isWin || stateParameterShip.isDie)
            return;
        // Restores normal speed and raises the target height to the shooting position.
        Time.timeScale = 1f;
        v3MoveTopDown.y = yStartShoot;
    }

    private void SwipeEnded(Vector3 v3PositionEnded)
    {
        if (stateParameterShip.isWin || stateParameterShip.isDie)
            return;
        // Drops to 0.1x speed, re-anchors swipe x at the current position and lowers the target
        // height to standing.
        Time.timeScale = 0.1f;
        posStartTouch = mtrans.position;
        v3MoveTopDown.y = yStartStand;
    }

    public void MoveUpDown()
    {
        // Copies the current x so that only y eases. Each frame the ship moves
        // speedMoveTopDown*deltaTime of the gap, for example 10*0.0167 ≈ 0.17 of it.
        v3MoveTopDown.x = mtrans.position.x;
        mtrans.position = Vector3.Lerp(mtrans.position, v3MoveTopDown, speedMoveTopDown * Time.deltaTime);
    }
    #endregion

    #region OBSERVE

    private void SubscribeToPlayerInput()
    {
        scenePlayController.playerInput.OnSwipeStarted += SwipeStarted;
        scenePlayController.playerInput.OnSwipeEnded += SwipeEnded;
    }

    private void OnPlayContinues()
    {
        stateParameterShip.isDie = false;
        // Iterates backwards so the list can shrink while each enemy takes lethal damage.
        for (int i = scenePlayController.listEnemyController.Count - 1; i >= 0; i--)
        {
            scenePlayController.listEnemyController[i].HP(20000f, true);
        }
        // Restores full hp, updates the UI, allows movement again and grants a 2-second booster.
        infoParameterShip.hpCurrent = infoParameterShip.hpMax;
        scenePlayController.evenGamePlayManager.OnPlayerHPChange(infoParameterShip.hpMax, infoParameterShip.hpCurrent);
        canMove = true;
        itemVehicleController.ActiveBooster(2f);
    }

    public virtual void StartTempestLevel(IdBonusLevel bonusLevel)
    {
        // Hides the guns, turns on magnetism and moves the ship to the "Sky" sorting layer over
        // timeChangeState. For fever 2, the dragon is initialised after 2 s.
        vehicleUI.SetStateVehicleGun(false);
        stateParameterShip.isMagnetting = true;
        vehicleView.IncreaseOrderLayer("Sky", DataController.instance.dataFever.timeChangeState);
        if (bonusLevel == IdBonusLevel.FEVER2)
        {
            CoroutineUtil.After(this, 2f, () =>
            {
                dragonFever2Controller.Init();
            });
        }
    }

    public virtual void EndTempestLevel(IdBonusLevel bonusLevel)
    {
        // Shows the guns again and lowers the ship back to the "Player" layer. Magnetism switches
        // off only after the same transition time.
        vehicleUI.SetStateVehicleGun(true);
        float inTime = DataController.instance.dataFever.timeChangeState;
        CoroutineUtil.After(this, inTime, () =>
         {
             stateParameterShip.isMagnetting = false;
         });
        vehicleView.DecreaseOrderLayer("Player", inTime);
    }

    #endregion

    public virtual void Win()
    {
        // isWin also stops the tilt coroutine, blocks firing and makes HP ignore damage.
        stateParameterShip.isWin = true;
        PresentOnWin();
    }

    /// <summary>
    /// Stops input movement and eases the ship toward y -1 at its current x, at the slower speed of
    /// 2.
    /// </summary>
    public virtual void PresentOnWin()
    {
        canMove = false;
        stateParameterShip.isMagnetting = true;
        v3MoveTopDown.y = -1f;
        v3MoveTopDown.x = mtrans.position.x;
        posStartTouch = mtrans.position;
        speedMoveTopDown = 2f;
    }

    #region Public Helper

    public float GetWidth()
    {
        // Returns the collider's full world-space bounds size, not half of it.
        return mCollider.bounds.size.x;
    }
    public float GetHeight()
    {
        return mCollider.bounds.size.y;
    }
    #endregion
}
