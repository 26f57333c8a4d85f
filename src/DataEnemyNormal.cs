using UnityEngine;

/// <summary>
/// class dành cho 1 số loại enemy thường
/// </summary>
[CreateAssetMenu(fileName ="Boss",menuName = "Data/Enemy/DataEnemyNormal",order =1)]
public class DataEnemyNormal : ScriptableObject
{
    public DataChangeSprite[] dataChangeSprite;
}
[System.Serializable]
public class DataChangeSprite
{
    public int distanceTo;
    public EnemyNormalSpawnPercentDictionary enemyNormalSpawn;
}
