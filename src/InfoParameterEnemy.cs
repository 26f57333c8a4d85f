/*
 * Per-spawn enemy numbers copied from a DataEnemy config, with hp scaled by how far the run has
 * gone.
 */
using System.Collections.Generic;
using UnityEngine;
public class InfoParameterEnemy
{
    public float hpBase;
    public float hp;
    public float hpMax;
    public float damage;
    public float crashDamage;
    public float scoreForVehilce;
    public float speedBullet;
    public float speedMove;
    public float timeDelayMove;
    public bool fastDie;
    public float offsetDie;
    public WrapMode wrapMode;
    public Dictionary<IdItemInGame, float> itemSpawnPercent;
    public int numberItemSpawn;
    public string layerItemSpawn;
    /// <summary>
    /// Not set by Init, so it keeps this default of 1 unless it is changed elsewhere.
    /// </summary>
    public float timeStartPingPong = 1f;
    public void Init(AbsEnemyController enemyController, DataEnemy data)
    {
        damage = data.damage;
        hpBase = data.hpBase;
        crashDamage = data.crashDamage;
        scoreForVehilce = data.scoreForVehicle;
        speedBullet = data.speedBullet;
        speedMove = data.speedMove;
        timeDelayMove = data.timeDelayMove;
        fastDie = data.fastDie;
        offsetDie = data.offsetDie;
        itemSpawnPercent = data.itemSpawn;
        wrapMode = WrapMode.Once;
        numberItemSpawn = data.numberItemSpawn;
        float distanceProgress = enemyController.sceneController.backgroundManager.GetDistance();
        float multiHp = 1;
        // Keeps the multiplier of the last threshold at or below the distance and stops at the
        // first one above it, so the keys are expected in ascending order. Example: {0:1, 500:1.5,
        // 1000:2} at distance 700 gives 1.5.
        foreach (KeyValuePair<int, float> iPercent in data.distanceAndHP)
        {
            if (distanceProgress >= iPercent.Key)
            {
                multiHp = iPercent.Value;
            }
            else
            {
                break;
            }
        }
        // The multiplier is capped at hpMultiMax; below every threshold it stays 1.
        if(multiHp > data.hpMultiMax)
        {
            multiHp = data.hpMultiMax;
        }
        hp = multiHp * data.hpBase;
        // hpMax holds the starting hp so the bar can show a ratio.
        hpMax = hp;
    }
}
