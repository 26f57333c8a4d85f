/*
 * Inspector-edited boss configuration holding an entry speed, a pattern-to-float map for HP
 * percent changes and per-pattern settings. Each InfoPattern lists the lane and height points the
 * boss moves through.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// state cua boss
/// </summary>
[CreateAssetMenu(fileName = "DataBossState",menuName = "Data/Boss/DataBossState",order =0)]
public class DataBossState : ScriptableObject
{
    [Header("Tốc độ di chuyển vào màn hình")]
    public float speedAppear;

    public PatternAndFloatDictionary percentHpChangePattern; 

    public PatternWithInfoDictinary listPattern;
}
[System.Serializable]
public class InfoPattern
{
    public int indexPattern;
    public float fireRate;
    public float damage;
    public int numberBulletInOneWay;

    [Header("Speed move between 2 lane")]
    public float speedChangeLane;

    [Header("Time take a rest after move")]
    public float timeTakeARestBetweenPattern;

    /// <summary>
    /// This is a float even though it counts patterns.
    /// </summary>
    [Header("Number Pattern move before take a rest")]
    public float numberPatternPlay;
    public List<PositionMove> listPointMove;
}
[System.Serializable]
public class PositionMove
{
    /// <summary>
    /// Pairs with lane to form one move point.
    /// </summary>
    public float y;
    public Lane lane;
}
