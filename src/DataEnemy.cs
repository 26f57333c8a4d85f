/*
 * Base enemy asset holding crash and bullet damage, score, bullet and move speeds with game-speed
 * growth values, drops and HP settings. It derives from Odin's SerializedScriptableObject so that
 * the plain Dictionary in itemSpawn gets serialized, which Unity's own serializer does not do.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "DataLevelDesign", menuName = "Data/Enemy/DataEnemy", order = 1)]
public class DataEnemy : SerializedScriptableObject
{
    public int crashDamage;
    public int damage;

    [Header("Score for player when enemy be destroy")]
    public int scoreForVehicle;

    [Header("Speed Bullet")]
    public float speedBullet;
    public float speedBulletGrowFollowGameSpeed;

    [Header("Speed Move")]
    public float speedMove;
    public float speedMoveGrowFollowGameSpeed;

    [Header("Delay move when enemy spawn,  Enemy not move instant")]
    public float timeDelayMove;

    [Header("Enemy fast fall down when end of road")]
    public bool fastDie;
    public float offsetDie;

    [Header("Item Spawn")]
    public int numberItemSpawn;
    /// <summary>
    /// Pairs each item id with a float value.
    /// </summary>
    public Dictionary< IdItemInGame, float> itemSpawn;

    [Header("Distance and hp")]
    public float hpBase;
    public float hpMultiMax;
    public IntFloatDictionary distanceAndHP;
}
