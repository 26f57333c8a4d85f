/*
 * Holds the enemy layout for one block. The block's CSV text is parsed into a flat list of ints,
 * and the gap to leave before spawning each row is worked out. The boss ids 'GRID_BOSS_2',
 * 'GRID_BOSS_3', 'SPAWNER_BOSS' and 'SPAWNER_BOSS_SUB' are never randomised in position or swapped
 * for another enemy. Row gaps are scaled by a factor that drone-freeze events keep multiplying.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataBlockManager
{
	public static readonly float DISTANCE_ROW_TO_ROW_DEFAULT = 6.5f;

	public List<int> matrixEnemy;
	DataBlock dataBlock;
	float[] distanceFromRowToRow;
	float multiDistance;

	public void Init(ScenePlayController scenePlayController)
	{
		multiDistance = 1f;
		scenePlayController.evenGamePlayManager.OnDroneFreezeChangeSpeed += ChangeMultiDistance;
	}

	public void SetDataBlock(DataBlock dataBlock)
	{
		this.dataBlock = dataBlock;
		// The flat list is read as five entries per row.
		matrixEnemy = CSVReader.SplitCsvGrid(dataBlock.block.text);

		int numberRow = GetNumberRowInBlock();
		distanceFromRowToRow = new float[numberRow];
		for(int i = 0; i < numberRow; ++ i)
		{
			// Every row starts at the 6.5 default; overrides from the block replace it only for
			// keys less than the row count.
			distanceFromRowToRow[i] = DISTANCE_ROW_TO_ROW_DEFAULT;
		}

		foreach(KeyValuePair<int, float> pair in dataBlock.distanceToSpawnNextRow)
		{
			if(pair.Key < distanceFromRowToRow.Length) distanceFromRowToRow[pair.Key] = pair.Value;
		}
	}

	public bool CheckCanRamdomPosition(int rowCheck, int idEnemy)
	{
		if(idEnemy == (int)IdEnemyBrick.GRID_BOSS_2
			|| idEnemy == (int)IdEnemyBrick.GRID_BOSS_3
			|| idEnemy == (int)IdEnemyBrick.SPAWNER_BOSS
			|| idEnemy == (int) IdEnemyBrick.SPAWNER_BOSS_SUB)
		{
			return false;
		}
		if (dataBlock.CanRandom(rowCheck)) 
		{
			return true;
		}

		return false;
	}

	public bool CheckCanChangeEnemy(int idEnemy)
	{
		if(idEnemy == (int)IdEnemyBrick.GRID_BOSS_2
		   || idEnemy == (int)IdEnemyBrick.GRID_BOSS_3
		   || idEnemy == (int)IdEnemyBrick.SPAWNER_BOSS
		   || idEnemy == (int) IdEnemyBrick.SPAWNER_BOSS_SUB)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Row −2 means no gap; any other row indexes the table, scaled by multiDistance.
	/// </summary>
	public float GetDistance(int row)
	{
		if(row == -2) return 0f;

		return distanceFromRowToRow[row] * multiDistance;
	}

	public int GetNumberRowInBlock()
	{
		// Integer division, so with 23 entries a trailing partial row is not counted and there are
		// 4 rows.
		return matrixEnemy.Count/5;
	}

	public void ChangeMultiDistance(float value)
	{
		// Factors compound until Init resets to 1: 0.5 applied twice gives 0.25.
		multiDistance *= value;
	}
}
