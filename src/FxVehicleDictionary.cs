/*
 * Vehicle effect prefabs by effect id (DataEffectVehicle.fxVehicle).
 */
using System;
using UnityEngine;

[Serializable]
public class FxVehicleDictionary : SerializableDictionary<IdEffectVehicle, GameObject> { }
