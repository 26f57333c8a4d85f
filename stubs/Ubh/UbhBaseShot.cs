// Stand-in for the bullet plugin's shot base (UbhBaseShot), with the members the game added to it
// (idWeapon, index, isInit). A shot component launches pooled bullets: subclasses take a UbhBullet
// from the game's ObjectPoolManager, place it, and hand it to ShotBullet with its speed and angle.
// Angles are in degrees on the z axis: 0 flies up the screen and positive angles turn
// counter-clockwise, so 180 flies down.
using UnityEngine;

public class UbhBaseShot : MonoBehaviour
{
    public int m_bulletNum;
    public float m_bulletSpeed;
    public float m_angle;
    public IdWeapon idWeapon;
    public int index;
    public bool isInit;

    protected bool m_shooting;

    /// <summary>
    /// The ship, enemy, boss or drone that owns this shot; each bullet it launches is given it.
    /// </summary>
    protected Object m_character;

    public virtual void Init(Object character, int index)
    {
        m_character = character;
        this.index = index;
        m_shooting = false;
        isInit = true;
    }

    public virtual void Shoot()
    {
    }

    protected void ShotBullet(UbhBullet bullet, float speed, float angle,
        bool homing = false, Transform homingTarget = null, float homingAngleSpeed = 0f,
        bool wave = false, float waveSpeed = 0f, float waveRangeSize = 0f)
    {
        if (bullet == null)
        {
            return;
        }
        bullet.Init(m_character);
        bullet.Shot(speed, angle, homing, homingTarget, homingAngleSpeed, wave, waveSpeed, waveRangeSize);
    }

    /// <summary>
    /// Ends a volley, so the next Shoot may start another.
    /// </summary>
    protected void FinishedShot()
    {
        m_shooting = false;
    }
}
