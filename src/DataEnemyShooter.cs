/*
 * Shooter enemy asset that adds no fields to DataEnemy's settings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "2_EnemyShooter",menuName = "Data/Enemy/DataEnemyShooter")]
public class DataEnemyShooter : DataEnemy
{

}
