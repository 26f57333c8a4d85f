/*
 * Times the current mission. A mission stays for its ShopDataMission.hoursWait hours; when that
 * time is up a new mission is set up, whether or not the player finished the old one. The due
 * time is a CounterRegen kept in PlayerPrefs, so it runs on while the game is closed, and it
 * starts over whenever the mission changes.
 */
using System;
using UnityEngine;

public class CounterMission : MonoBehaviour
{
    private const string KEY_COUNTER_MISSION = "KEY_COUNTER_MISSION";

    private CounterRegen counter;
    private DataController dataController;

    public void Init()
    {
        dataController = DataController.instance;
        counter = CounterRegen.CreateACounter(KEY_COUNTER_MISSION, GetTimeSpanMission(), OnCounterDone, transform);
        EventGlobalManager.Instance.delegateMissionChange += OnMissionChange;
    }

    private void OnDestroy()
    {
        EventGlobalManager.Instance.delegateMissionChange -= OnMissionChange;
    }

    /// <summary>
    /// Time left before the current mission is replaced.
    /// </summary>
    public TimeSpan GetDeltaTime()
    {
        TimeSpan delta = counter.DeltaTimeSpan();
        if (delta.TotalSeconds < 0)
        {
            return TimeSpan.Zero;
        }
        return delta;
    }

    private TimeSpan GetTimeSpanMission()
    {
        int indexMission = dataController.UserProfile.dataPlayer.currentIndexMission;
        if (indexMission < 0)
        {
            indexMission = 0;
        }
        return new TimeSpan(dataController.dataInput.listDataMissions[indexMission].hoursWait, 0, 0);
    }

    private void OnCounterDone(int amount, bool isDoneInGame)
    {
        if (!dataController.UserProfile.dataPlayer.isActiveMission)
        {
            return;
        }
        dataController.UserProfile.SetUpNewMission();
    }

    private void OnMissionChange()
    {
        counter.ChangeDefaultSpan(GetTimeSpanMission());
        counter.ResetTimeSpan();
    }
}
