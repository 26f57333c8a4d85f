/*
 * Base of the pooled support drones. The pool calls InitConstant once per instance (id, pool,
 * cached components, a fresh InforParameterDrone). DroneSpawnController calls Init on each spawn:
 * it loads the stats of the drone's level, takes slot index on the ship (PublicInfoVehicle.
 * listDronePosition), puts the drone there, reports OnDroneSpawn and fires OnDroneEnable. Each frame
 * UpdateFrame (from ScenePlayController.UpdateDrone) follows the slot, shoots and counts timeToDie
 * down, reporting OnDroneUpdate (time left, lifetime). At 0 Die fires OnDroneDisable while the slot is
 * still marked in use, reports OnDroneEnd, frees the slot, leaves listDroneController and
 * deactivates; OnDisable then returns the drone to its pool in dicPoolDrones.
 * The class is not abstract because ObjectPooling<T> needs new().
 */
using UnityEngine;

public class BaseDroneController : MonoBehaviour
{
    /// <summary>
    /// How fast the drone closes on its slot each second (a share of the gap, so it eases in).
    /// </summary>
    public const float SPEED_FOLLOW_SLOT = 10f;

    public int id
    {
        get; set;
    }

    public GameObject gameObj
    {
        get; set;
    }

    public Transform mTrans
    {
        get; set;
    }

    [HideInInspector]
    public ScenePlayController scenePlayController;

    [HideInInspector]
    public InforParameterDrone inforParameterDrone;

    public PublicInforDrone publicInfor;

    public AbsWeaponController weaponController;

    protected ObjectPoolManager pool;

    protected IdDrone idDrone;

    /// <summary>
    /// The slot of listDronePosition that this drone holds, given by Init.
    /// </summary>
    protected int index;

    protected DronePosition dronePosition;

    /// <summary>
    /// Time left before the drone dies; Init sets it to inforParameterDrone.timeToDie.
    /// </summary>
    protected float counterToDie;

    /// <summary>
    /// True from the end of Init until Die; it gates UpdateFrame and makes Die run once.
    /// </summary>
    protected bool isInit;

    /// <summary>
    /// Set by InitConstant, so only instances the pool has set up go back to it when disabled
    /// (ObjectPoolManager.InitDrone deactivates its prebuilt drones to put them in the pool).
    /// </summary>
    protected bool isInitConstant;

    protected virtual void OnDisable()
    {
        if (!isInitConstant)
            return;
        pool.dicPoolDrones[id].Store(this);
    }

    /// <summary>
    /// Only the saw drone hurts what it touches (it overrides this); the other drones pass through
    /// enemies.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy") || collision.CompareTag("Trap"))
        {
            OnColliderEnemy(collision);
        }
    }

    public virtual void OnColliderEnemy(Collider2D collision)
    {
    }

    public virtual void InitConstant(int id, ObjectPoolManager pool)
    {
        this.id = id;
        this.pool = pool;
        idDrone = (IdDrone)id;
        gameObj = gameObject;
        mTrans = transform;
        if (publicInfor == null)
        {
            publicInfor = gameObj.GetComponent<PublicInforDrone>();
        }
        if (publicInfor != null)
        {
            publicInfor.Init(this);
        }
        inforParameterDrone = new InforParameterDrone();
        isInitConstant = true;
    }

    /// <summary>
    /// levelBullet is the drone's level in the inventory (1 and up), which picks its damage and
    /// lifetime in dataDrone.
    /// </summary>
    public virtual void Init(ScenePlayController scenePlayController, int levelBullet, int index, ShopDataDrone dataDrone)
    {
        this.scenePlayController = scenePlayController;
        this.index = index;
        inforParameterDrone.Init(this, levelBullet, dataDrone);
        counterToDie = inforParameterDrone.timeToDie;

        dronePosition = scenePlayController.shipController.publicInfo.listDronePosition[index];
        dronePosition.isBeUsing = true;
        dronePosition.typeDrone = idDrone;
        ResetPosition(index);
        isInit = true;

        EventGamePlayManager eventGamePlay = scenePlayController.evenGamePlayManager;
        if (eventGamePlay.OnDroneSpawn != null)
        {
            eventGamePlay.OnDroneSpawn(idDrone, index);
        }
        OnDroneEnable();
    }

    public virtual void UpdateFrame()
    {
        if (!isInit)
            return;
        MoveToPlayer();
        Shoot();
        UpdateDestroy();
    }

    /// <summary>
    /// The gun drones shoot through weaponController on their own timer and the beam drones draw
    /// their beam; the drones that only give the ship a boost (shield, nitro, power-up, rep,
    /// freeze, saw) have nothing to shoot.
    /// </summary>
    public virtual void Shoot()
    {
    }

    /// <summary>
    /// Starts the drone's effect on the ship, after its stats and slot are set.
    /// </summary>
    protected virtual void OnDroneEnable()
    {
    }

    /// <summary>
    /// Ends the drone's effect on the ship; its slot is still marked in use here.
    /// </summary>
    protected virtual void OnDroneDisable()
    {
    }

    /// <summary>
    /// Places the drone on its slot at once.
    /// </summary>
    public virtual void ResetPosition(int index)
    {
        mTrans.position = scenePlayController.shipController.publicInfo.listDronePosition[index].transPosition.position;
    }

    /// <summary>
    /// Eases the drone toward its slot, which moves with the ship.
    /// </summary>
    protected virtual void MoveToPlayer()
    {
        mTrans.position = Vector3.Lerp(mTrans.position, dronePosition.transPosition.position, SPEED_FOLLOW_SLOT * Time.deltaTime);
    }

    protected virtual void UpdateDestroy()
    {
        counterToDie -= Time.deltaTime;
        if (counterToDie < 0f)
        {
            counterToDie = 0f;
        }
        EventGamePlayManager eventGamePlay = scenePlayController.evenGamePlayManager;
        if (eventGamePlay.OnDroneUpdate != null)
        {
            eventGamePlay.OnDroneUpdate(idDrone, index, counterToDie, inforParameterDrone.timeToDie);
        }
        if (counterToDie <= 0f)
        {
            Die();
        }
    }

    public virtual void Die()
    {
        if (!isInit)
            return;
        isInit = false;
        OnDroneDisable();

        EventGamePlayManager eventGamePlay = scenePlayController.evenGamePlayManager;
        if (eventGamePlay.OnDroneEnd != null)
        {
            eventGamePlay.OnDroneEnd(idDrone, index);
        }
        dronePosition.isBeUsing = false;
        scenePlayController.listDroneController.Remove(this);
        gameObj.SetActive(false);
    }
}
