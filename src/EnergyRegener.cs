/*
 * Regenerates fuel on a 30-minute CounterRegen and stores in PlayerPrefs whether the regen
 * countdown is running. Fuel or unlimited-energy changes reported through
 * PlayerPrefManager.UpdateData turn the countdown on or off. EventGlobalManager relays that state
 * and each second's remaining time to the UI. Init must run before the other methods.
 */
using System;
using UnityEngine;

public class EnergyRegener : MonoBehaviour
{
    private const string keyRegen = "KEY_REGEN_ENERGY";
    TimeSpan timeSpan;
    CounterRegen counter;
    
    private const string keyCheckIsCounter = "KEY_CHECK_IS_COUNTER";

    private bool IsCounter
    {
        get => PlayerPrefs.GetInt(keyCheckIsCounter, 0) == 1;
        set => PlayerPrefs.SetInt(keyCheckIsCounter, value ? 1 : 0);
    }
    
    public void Init()
    {
        timeSpan = new TimeSpan(0, 30, 0);
        counter = CounterRegen.CreateACounter(keyRegen, timeSpan, OnRegenDone, transform);
        PlayerPrefManager.UpdateData += UpdateStateFuel;
    }

    public void UpdateEachSecond()
    {
        if (!IsCounter) return;
        if (counter.DeltaTimeSpan().TotalSeconds < 0) return;
        ShowTimeCountDown(counter.DeltaTimeSpan());
    }

    private void OnRegenDone(int amountRegen, bool isDoneInGame)
    {
        UserProfileController userProfileConntroller = DataController.instance.UserProfile;
        if (userProfileConntroller.dataPlayer.isUnlimitedEnergy) return;
        int fuelMax = userProfileConntroller.dataPlayer.fuelMax;
        int fuelCurrent = userProfileConntroller.dataPlayer.fuel;
        if (fuelCurrent >= fuelMax) return;
        int amountNeedRegen = fuelMax - fuelCurrent;
        // Caps the gain at the missing amount: with max 5 and fuel 3, a regen of 4 gives +2.
        int amountCanRegen = amountNeedRegen > amountRegen ? amountRegen : amountNeedRegen;
        userProfileConntroller.UpdateFuel(amountCanRegen);
    }

    private void ShowTimeCountDown(TimeSpan timeSpan)
    {
        EventGlobalManager.Instance.OnCounterShow(timeSpan);
    }

    private void UpdateStateFuel(USER_DATA_SIMPLE userSimpleData)
    {
        if (userSimpleData != USER_DATA_SIMPLE.FUEL 
            && userSimpleData != USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY) return;
        // Switching to unlimited energy stops the countdown without raising the state event.
        if (userSimpleData == USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY)
        {
            if (IsCounter) IsCounter = false;
            return;
        }
        UserProfileController userProfileConntroller = DataController.instance.UserProfile;
        int fuelMax = userProfileConntroller.dataPlayer.fuelMax;
        int fuelCurrent = userProfileConntroller.dataPlayer.fuel;
        // Raises the event only on a change: counting stops when fuel reaches max, and starts with
        // a fresh interval when fuel drops below max.
        if (IsCounter)
        {
            if (fuelMax > fuelCurrent) return;
            IsCounter = false;
        } else
        {
            if (fuelMax <= fuelCurrent) return;
            IsCounter = true;
            if(counter != null) counter.ResetTimeSpan();
        }
        EventGlobalManager.Instance.OnStateCounterEnergyChange(IsCounter);
    }
	
    public void ApplicationPause()
    {
        if (DataController.instance.UserProfile.dataPlayer.fuel == 0)
        {
            DateTime timeEnergyFull = counter.nextTime;

            // Assumes 30 minutes per unit, matching timeSpan, so with max 5 the full-energy
            // reminder lands 120 minutes after the next regen.
            timeEnergyFull = timeEnergyFull.AddMinutes(30 * (DataController.instance.UserProfile.dataPlayer.fuelMax - 1));

            // Must run before PushNotificationManager.ApplicationPause for this entry to be
            // scheduled.
            PushNotificationManager.instance.timePushNotifies.Add(new TimePushNotify(TypeNotify.energy_full, timeEnergyFull));
        }
    }
}
