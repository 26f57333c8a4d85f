/*
 * A number for each boss pattern (HP share that changes pattern, rocket share).
 */
using System;

[Serializable]
public class PatternAndFloatDictionary : SerializableDictionary<TypePattern, float> { }
