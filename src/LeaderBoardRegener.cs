/*
 * Rotates the rival leaderboard every timeChangeLeaderboard hours through a CounterRegen; an
 * interval of 0 turns this off completely. On pause it saves how many rivals can be passed and
 * queues reminder notifications to match.
 */
using System;
using UnityEngine;

public class LeaderBoardRegener : MonoBehaviour
{
    private const string keyRegen = "KEY_REGEN_LEADERBOARD";
    TimeSpan timeSpan;
    CounterRegen counter;
    LevelBossData levelBossData;

    public void Init()
    {
        levelBossData = DataController.instance.UserProfile.levelBossData;
        if (levelBossData.timeChangeLeaderboard == 0) return;
        timeSpan = new TimeSpan(levelBossData.timeChangeLeaderboard, 0 ,0);
        counter = CounterRegen.CreateACounter(keyRegen, timeSpan, OnRegenDone, transform);
    }
    
    private void OnRegenDone(int amountRegen, bool isDoneInGAme)
    {
        // In game the count is worked out again; otherwise the number saved at the last pause is
        // used.
        if (isDoneInGAme)
        {
            int numberRivalPass = RivalManager.Instance.NumbeRivalCanPass();
            RivalManager.Instance.ChangeLeaderboard(numberRivalPass);
        } else
        {
            RivalManager.Instance.ChangeLeaderboard(NumberRivalPass);
        }
    }

    public void ApplicationPause()
    {
        if (levelBossData.timeChangeLeaderboard == 0) return;
        NumberRivalPass = RivalManager.Instance.NumbeRivalCanPass();
        // When no rival can be passed, every queued entry uses the leaderboard_done message set.
        TypeNotify typeNotify = NumberRivalPass == 0 ? TypeNotify.leaderboard_done  : TypeNotify.leaderboard_1;
        DateTime timeNotify = counter.nextTime;
        // Queues twenty reminders one interval apart, starting from the next change; with a 4-hour
        // interval they span 76 hours.
        for (int i = 0; i < 20; i++)
        {
            PushNotificationManager.instance.timePushNotifies.Add(new TimePushNotify(typeNotify, timeNotify));
            timeNotify = timeNotify.AddHours(levelBossData.timeChangeLeaderboard);
        }
    }

    public int NumberRivalPass
    {
        get => PlayerPrefs.GetInt("NUMBER_RIVAL_PASS", 0);
        set => PlayerPrefs.SetInt("NUMBER_RIVAL_PASS", value);
    }
}
