/*
 * Missile enemy asset that adds no fields to DataEnemy's settings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "9_EnemyMissile",menuName = "Data/Enemy/DataMissile",order =1)]
public class DataMissileEnemy : DataEnemy
{

}
