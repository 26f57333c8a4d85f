/*
 * Base of the inspector dictionaries (IntFloatDictionary, ZoneWithDecorateDictionary, ...): a
 * Dictionary that asset data can hold. Entries enumerate in the order they were added, which
 * GameSpeedManager and NormalEnemySpawner rely on.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
}
