// Stand-in for the bullet plugin's enemy bullet (UbhBulletEnemy): a UbhBullet shot by enemies and
// bosses, which hits the player's car instead of enemies.
using UnityEngine;

public class UbhBulletEnemy : UbhBullet
{
    protected override bool IsTarget(Collider2D other)
    {
        return other.GetComponent<AbsVehicleController>() != null;
    }
}
