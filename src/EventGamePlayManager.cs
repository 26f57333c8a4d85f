/*
 * Event relay of one run, added to the ScenePlayController object by InitObserver. Every member is
 * a public delegate field: ScenePlayController assigns OnStartBonusLevel with a plain "=" before the
 * others subscribe with "+=", and the raisers call the fields directly, so each field needs at
 * least one subscriber before it is raised.
 */
using System;
using UnityEngine;

public class EventGamePlayManager : MonoBehaviour
{
    // Bonus levels (fever 1 and 2).
    public Action<IdBonusLevel> OnStartBonusLevel;
    public Action<IdBonusLevel> OnBeforeEndBonusLevel;
    public Action<IdBonusLevel> OnEndBonusLevel;

    // Job progress, handed on to UserProfileController.UpdateQuantityJob.
    public Action<int> UpdateJobData;
    public Action<int, int> UpdateJobDataWithQuantity;

    // Score, distance and currencies of the run.
    public Action<AbsEnemyController, float> OnEnemyDie;
    public Action<int> OnScoreChange;
    public Action<float> OnDistanceChange;
    public Action<int> OnCrashChange;
    public Action<int> OnGemChange;
    public Action<int> OnMissionCollection;

    // Player and boss health: (max, current).
    public Action<float, float> OnPlayerHPChange;
    public Action<float, float> OnPlayerAmorChange;
    public Action<float, float> OnBossHPChange;

    // Run flow.
    public Action OnDie;
    public Action OnPlayContinues;
    public Action OnGameOver;
    public Action OnWin;
    public Action OnBossAppear;
    public Action<RivalData> RivalSpanw;
    public Action<bool> delaySpawnEnemy;

    // Drones and boosts.
    public Action<IdDrone, int> OnDroneSpawn;
    public Action<IdDrone, int, float, float> OnDroneUpdate;
    public Action<IdDrone, int> OnDroneEnd;
    public Action<float> OnDroneFreezeChangeSpeed;
    public Action OnActiveRepBoost;
    public Action OnDeActiveRepBoost;
}
