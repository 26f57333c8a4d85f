using UnityEngine;

/// <summary>
/// Particle enemy that stays where it spawns, because Move does nothing.
/// </summary>
public class PSBulletCollider : PS_Enemy
{
    public override void Move()
    {
    }
}
