/*
 * Editor-created asset describing one level block: an id limited to 1–30 in the inspector, a type,
 * a text asset with the block data, rows kept out of random placement, and spawn distances per
 * row. OnValidate logs any missing reference and replaces null collections with empty ones, so
 * later lookups see an empty list or dictionary instead of null.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System;

/// <summary>
/// information of each block
/// </summary>
[CreateAssetMenu(menuName = "Data/DataBlock", fileName = "Block.asset")]
public class DataBlock : SerializedScriptableObject
{
    [Range(1, 30)]
    public int idBlock;
    public TypeBlock typeBlock;
    public TextAsset block;
    public List<int> rowNotRandomPosition;
    [Header("Value default = 6.5f for all row")]
    public Dictionary<int, float> distanceToSpawnNextRow;

    /// <summary>
    /// Returns false for any row listed in rowNotRandomPosition, using a linear scan over the list.
    /// Example: with {2, 5}, row 5 gives false and row 3 gives true.
    /// </summary>
    public bool CanRandom(int row)
    {
        if (rowNotRandomPosition.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < rowNotRandomPosition.Count; i++)
        {
            if (rowNotRandomPosition[i] == row)
            {
                return false;
            }
        }
        return true;
    }

    public virtual void OnValidate()
    {
        OnValidateNullPointer();
    }

    public virtual void OnValidateNullPointer()
    {
        if (block == null)
        {
            Debug.LogErrorFormat(this, "{0}: block {1} {2}  = null",
              typeof(DataBlock).Name, typeBlock, idBlock);
        }
        if (distanceToSpawnNextRow == null)
        {
            Debug.LogErrorFormat(this, "{0}: block {1} {2}  = null",
              nameof(distanceToSpawnNextRow), typeBlock, idBlock);
            // Replaced with an empty dictionary after logging, so the asset stays usable while the
            // error remains visible.
            distanceToSpawnNextRow = new Dictionary<int, float>();
        }

        if (rowNotRandomPosition == null)
        {
            Debug.LogErrorFormat(this, "{0}: block {1} {2}  = null",
               nameof(rowNotRandomPosition), typeBlock, idBlock);
            rowNotRandomPosition = new List<int>();
        }
    }
}
