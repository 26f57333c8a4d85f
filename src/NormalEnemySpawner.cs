/*
 * Chooses which normal enemy to spawn from weighted odds for the current distance band. The
 * item-collecting enemy is left out of both the pick and the total when there is no active mission
 * or the collection goal is met, so the other weights are renormalized.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
public class NormalEnemySpawner : AbsSpawnEnemy
{
    protected static AbsSpawnEnemy instance = null;
    public static AbsSpawnEnemy Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NormalEnemySpawner();
            }
            return instance;
        }
    }
    DataEnemyNormal dataEnemyNormal;
    /// <summary>
    /// -1 means no current mission.
    /// </summary>
    int currentIndexMission;
    int maxMissionCollection;
    public override void Init(ScenePlayController scenePlayController)
    {
        base.Init(scenePlayController);
        dataEnemyNormal = scenePlayController.dataEnemyNormal;
        currentIndexMission = DataController.instance.UserProfile.dataPlayer.currentIndexMission;
        // maxMissionCollection is loaded only when a mission is active; callers test
        // currentIndexMission first, so the value is not used in the -1 case.
        if(DataController.instance.UserProfile.dataPlayer.currentIndexMission != -1)
        {
            maxMissionCollection = DataController.instance.GetAmountNeededMissionCollection();
        }
    }
    public override AbsEnemyController Spawn()
    {
        IdEnemy idEnemyReality = GetEnemyNormalReality();
        return scenePlayController.poolManager.SpawnEnemy((int)idEnemyReality);
    }
    public IdEnemy GetEnemyNormalReality()
    {

        float distanceCurrent = scenePlayController.backgroundManager.GetDistance();
        DataChangeSprite dataChangeSprite = null;
        // Uses the first band whose distanceTo is above the current distance; past every band the
        // loop ends and ENEMY_NORMAL is returned.
        for (int i = 0; i < dataEnemyNormal.dataChangeSprite.Length; i++)
        {
            dataChangeSprite = dataEnemyNormal.dataChangeSprite[i];
            if (distanceCurrent < dataChangeSprite.distanceTo)
            {
                float maxPercent = GetSumPercentSpawnEnemy(dataChangeSprite.enemyNormalSpawn);
                // Float roll from 0 up to the total of the allowed weights.
                float percentCurrent = UnityEngine.Random.Range(0, maxPercent);
                float sumPercent = 0;
                foreach (KeyValuePair<IdEnemy, float> iPercent in dataChangeSprite.enemyNormalSpawn)
                {
                    if (iPercent.Key == IdEnemy.ENEMY_COLLECT_ITEM)
                    {
                        // Uses the same exclusion rule as GetSumPercentSpawnEnemy so the roll and
                        // the running sum cover the same entries.
                        if (currentIndexMission == -1 || FinishCollect() || IsOutOfMissionToDo())
                        {
                            ///Skip
                            continue;
                        }
                    }
                    sumPercent += iPercent.Value;
                    // Example: NORMAL 60, COLLECT 20 (excluded) and X 20 give a total of 80; a
                    // roll of 70 passes NORMAL at 60 and picks X at 80.
                    if (percentCurrent < sumPercent)
                    {
                        return iPercent.Key;
                    }
                }
                // A roll equal to the total matches no entry; the break then leads to the
                // ENEMY_NORMAL fallback.
                break;
            }
        }
        return IdEnemy.ENEMY_NORMAL;

    }
    private bool IsOutOfMissionToDo()
    {
        // -1 from GetAmountNeededMissionCollection means no collection target is left.
        return DataController.instance.GetAmountNeededMissionCollection() == -1;
    }
    private float GetSumPercentSpawnEnemy(EnemyNormalSpawnPercentDictionary enemyNormalSpawn)
    {
        float sumPercent = 0;
        foreach (KeyValuePair<IdEnemy, float> iPercent in enemyNormalSpawn)
        {
            if (iPercent.Key == IdEnemy.ENEMY_COLLECT_ITEM)
            {
                if (currentIndexMission == -1 || FinishCollect() || IsOutOfMissionToDo())
                {
                    ///Skip
                    continue;
                }
            }
            sumPercent += iPercent.Value;
        }
        return sumPercent;
    }
    public bool FinishCollect()
    {
        // True when either this run's collected count or the saved mission amount has reached the
        // target.
        if (ResultCollection.Instance.itemCollect >= maxMissionCollection ||
            DataController.instance.UserProfile.dataPlayer.currentMissionAmountCollection >= maxMissionCollection)
        {
            return true;
        }
        return false;
    }
}
