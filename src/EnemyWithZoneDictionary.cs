/*
 * Trap prefabs of each enemy id; the m_objects of an entry are indexed by (int)TypeZone.
 */
using System;

[Serializable]
public class EnemyWithZoneDictionary : SerializableDictionary<IdEnemy, ListGameObject> { }
