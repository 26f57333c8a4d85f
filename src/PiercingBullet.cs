/*
 * Enemy hits deal damage and play the hit effect without calling the base collision handler.
 */
using UnityEngine;

public class PiercingBullet : UbhBullet {
    protected override void OnColliderShipEnemy(Collider2D other) {
        IHealth mEnemy = other.GetComponent<IHealth>();
        mEnemy.HP(damage, true);
        
        EffectCollider(other);
    }
}
