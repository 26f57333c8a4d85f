// Stand-in for the bullet plugin's bullet (UbhBullet), with the members the game added to it
// (damage, InitFisrt, the pool). A bullet belongs to the game's ObjectPoolManager: InitFisrt keeps
// its pool id and leaves it inactive, and disabling it stores it back in dicPoolBullet. Once shot,
// it moves every frame along its angle (turning toward a homing target, swaying on a wave), hits
// what it touches through OnTriggerEnter2D, and leaves when it enters the weapons' zone (the
// ZoneWeapon boxes that ChangeSizeZoneBoxColliderWeapon keeps past the view's edges).
using UnityEngine;

public class UbhBullet : MonoBehaviour
{
    public float damage;

    protected Object m_character;
    protected bool m_shooting;
    protected float m_speed;
    protected float m_angle;
    protected bool m_homing;
    protected Transform m_homingTarget;
    protected float m_homingAngleSpeed;
    protected bool m_wave;
    protected float m_waveSpeed;
    protected float m_waveRangeSize;
    protected float m_timeShot;

    protected int id;
    protected ObjectPoolManager poolManager;
    protected Transform mTrans;
    private bool canStore;

    public virtual void InitFisrt(int id, ObjectPoolManager poolManager)
    {
        this.id = id;
        this.poolManager = poolManager;
        mTrans = transform;
        // Deactivated before the pool may take it back, so a fresh bullet is not stored twice.
        gameObject.SetActive(false);
        canStore = true;
    }

    /// <summary>
    /// Called by the shot just before it launches the bullet, with the shot's owner.
    /// </summary>
    public virtual void Init(Object character)
    {
        m_character = character;
    }

    public void Shot(float speed, float angle, bool homing, Transform homingTarget, float homingAngleSpeed,
        bool wave, float waveSpeed, float waveRangeSize)
    {
        if (mTrans == null)
        {
            mTrans = transform;
        }
        m_speed = speed;
        m_angle = angle;
        m_homing = homing;
        m_homingTarget = homingTarget;
        m_homingAngleSpeed = homingAngleSpeed;
        m_wave = wave;
        m_waveSpeed = waveSpeed;
        m_waveRangeSize = waveRangeSize;
        m_timeShot = 0f;
        SetAngle(angle);
        m_shooting = true;
    }

    private void Update()
    {
        if (!m_shooting)
        {
            return;
        }
        UpdateMove();
    }

    /// <summary>
    /// One frame of flight. A homing bullet turns toward its target by at most homingAngleSpeed
    /// degrees a second while the target is active; a wave bullet sways waveRangeSize degrees either
    /// side of its course.
    /// </summary>
    public virtual void UpdateMove()
    {
        float deltaTime = Time.deltaTime;
        m_timeShot += deltaTime;

        if (m_homing && m_homingTarget != null && m_homingTarget.gameObject.activeInHierarchy)
        {
            Vector3 toTarget = m_homingTarget.position - mTrans.position;
            float angleTarget = Mathf.Atan2(-toTarget.x, toTarget.y) * Mathf.Rad2Deg;
            float maxTurn = m_homingAngleSpeed * deltaTime;
            m_angle += Mathf.Clamp(Mathf.DeltaAngle(m_angle, angleTarget), -maxTurn, maxTurn);
        }

        float angleMove = m_angle;
        if (m_wave)
        {
            angleMove += m_waveRangeSize * Mathf.Sin(m_timeShot * m_waveSpeed);
        }
        SetAngle(angleMove);

        float radian = angleMove * Mathf.Deg2Rad;
        Vector3 position = mTrans.position;
        position.x += -Mathf.Sin(radian) * m_speed * deltaTime;
        position.y += Mathf.Cos(radian) * m_speed * deltaTime;
        mTrans.position = position;
    }

    private void SetAngle(float angle)
    {
        Vector3 euler = mTrans.eulerAngles;
        euler.z = angle;
        mTrans.eulerAngles = euler;
    }

    public virtual void OnDisable()
    {
        m_shooting = false;
        if (!canStore)
        {
            return;
        }
        poolManager.dicPoolBullet[id].Store(this);
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (!m_shooting)
        {
            return;
        }
        if (other.CompareTag(StringHelper.TAG_ZONE_WEAPON))
        {
            gameObject.SetActive(false);
        }
        else if (IsTarget(other))
        {
            OnColliderShipEnemy(other);
        }
    }

    /// <summary>
    /// The player's bullets hit enemies and traps.
    /// </summary>
    protected virtual bool IsTarget(Collider2D other)
    {
        return other.CompareTag("Enemy") || other.CompareTag("Trap");
    }

    /// <summary>
    /// Deals damage to what was hit (which may drop items), shows the hit and takes the bullet back.
    /// </summary>
    protected virtual void OnColliderShipEnemy(Collider2D other)
    {
        IHealth health = other.GetComponent<IHealth>();
        if (health != null)
        {
            health.HP(damage, true);
        }
        EffectCollider(other);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The hit effect is pooled object 0, the particle that stays where it starts.
    /// </summary>
    protected void EffectCollider(Collider2D other)
    {
        ScenePlayController scenePlayController = ScenePlayController.instance;
        if (scenePlayController == null)
        {
            return;
        }
        GameObject effect = scenePlayController.poolManager.SpawnGameObj(0);
        AbsObjectController effectController = effect.GetComponent<AbsObjectController>();
        scenePlayController.listObjectController.Add(effectController);
        effectController.Init(mTrans.position);
        effect.SetActive(true);
    }
}
