/*
 * Spawn weight of each normal enemy variant (NormalEnemySpawner sums them in order).
 */
using System;

[Serializable]
public class EnemyNormalSpawnPercentDictionary : SerializableDictionary<IdEnemy, float> { }
