/*
 * An enemy bullet whose damage is set to 10000 on init, replacing the base value.
 */
using UnityEngine;

public class MissileBullet : UbhBulletEnemy
{
    public override void Init(Object character)
    {
        base.Init(character);
        damage = 10000f;
    }
}
