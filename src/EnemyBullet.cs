/*
 * An enemy bullet whose damage is taken from the owning enemy's parameters when it is initialised;
 * the character must be an AbsEnemyController or the cast throws.
 */
using UnityEngine;

public class EnemyBullet : UbhBulletEnemy
{
    public AbsEnemyController enemyController { get; set; }

    public override void Init(Object character)
    {
        base.Init(character);
        enemyController = (AbsEnemyController)character;
        damage = enemyController.infoParameter.damage;
    }

}
