/*
 * Distance to maximum item count of a pick-up.
 */
using System;

[Serializable]
public class IntIntDictionary : SerializableDictionary<int, int> { }
