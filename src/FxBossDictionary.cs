/*
 * Boss effect prefabs by effect id (DataEffectBoss.fxBoss, the boss twin of FxVehicleDictionary).
 */
using System;
using UnityEngine;

[Serializable]
public class FxBossDictionary : SerializableDictionary<int, GameObject> { }
