using System.Collections.Generic;
using UnityEngine;
//đây là class chứa data của chế độ tàu bão
[CreateAssetMenu(fileName = "DataTempest",menuName = "Data/DataTempest",order =5)]
public class DataResourceFever : ScriptableObject
{
    public int numberEnemyInOneWay;

    [Header("Time change from normal to tempesst")]
    public float timeChangeState;

    [Header("Number Item spawn when enemy die")]
    public int numberItemSpawn;//số item spawn ra khi giết kẻ địch chế độ tàu bão

    public float deltaTimeSpawnEnemy;
    public int waveAppearConcurrency;
    [Header("Line move enemy")]
    public List<Spline> listLineMoveEnemyPlane;//các line mà quái di chuyển chế độ bão
}
