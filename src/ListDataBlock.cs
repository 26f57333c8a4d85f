/*
 * Value of DataBlockDictionary: the block assets of one block level.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListDataBlock
{
    public List<DataBlock> dataBlocks;
}
