/*
 * Decoration, light and background fx prefabs of each map zone; m_objects are indexed by id.
 */
using System;

[Serializable]
public class ZoneWithDecorateDictionary : SerializableDictionary<TypeZone, ListGameObject> { }
