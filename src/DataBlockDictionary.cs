/*
 * The block assets of each block level; SpawnEnemyController picks one of them at random.
 */
using System;

[Serializable]
public class DataBlockDictionary : SerializableDictionary<TypeBlock, ListDataBlock> { }
