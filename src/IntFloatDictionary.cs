/*
 * Distance to value tables (speed of a vehicle, HP of an enemy), in ascending distance.
 */
using System;

[Serializable]
public class IntFloatDictionary : SerializableDictionary<int, float> { }
