/*
 * Value of EnemyWithZoneDictionary and ZoneWithDecorateDictionary: a row of prefabs.
 */
using System;
using UnityEngine;

[Serializable]
public class ListGameObject
{
    public GameObject[] m_objects;
}
