/*
 * The piggy bank. It unlocks at the player level dataPiggy[0].levelUnlock. While it collects,
 * every coin, gem, gold cash or fuel the player spends adds amount / (the rate of the bank's
 * level) percent, up to 100 %. At 100 % ClaimReward pays the level's gemValue in diamonds, empties
 * the bank and starts a cooldown of the level's cooldown hours, during which nothing is collected.
 * UpgradePiggy (after the upgrade purchase) raises the bank one level, to the last at most.
 * The UI hears of each change through the PIGGY_* events and PiggyIconValue; once a second it
 * checks for the unlock and for the end of the cooldown. State is kept in PiggyProfile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PiggyController : Singleton<PiggyController>
{
    public List<DataPiggyBank> dataPiggy;
    public float rememberValuPercent;

    private PiggyProfile piggyProfile;
    private float tempCounter;
    private bool isInit;

    public StatePiggy StatePiggy
    {
        get
        {
            return GetStatePiggy();
        }
    }

    public bool IsPiggyFullPercent
    {
        get
        {
            return piggyProfile.CurrentPercentToReward >= 100.0f;
        }
    }

    public void Init()
    {
        piggyProfile = DataController.instance.PiggyProfile;
        dataPiggy = DataController.instance.dataInput.listPiggyBanks;
        rememberValuPercent = piggyProfile.CurrentPercentToReward;
        isInit = true;
    }

    private void Update()
    {
        if (!isInit)
        {
            return;
        }
        tempCounter -= Time.unscaledDeltaTime;
        if (tempCounter > 0)
        {
            return;
        }
        tempCounter = 1;
        CheckUnlock();
        CheckCoolDownDone();
    }

    public StatePiggy GetStatePiggy()
    {
        if (DataController.instance.UserProfile.dataPlayer.level < dataPiggy[0].levelUnlock)
        {
            return StatePiggy.PiggyLock;
        }
        if (IsCoolDowning())
        {
            return StatePiggy.PiggyCoolDowning;
        }
        return StatePiggy.PiggyCollectPercent;
    }

    /// <summary>
    /// The player has seen the newly unlocked bank.
    /// </summary>
    public void OnPiggyUnLocked()
    {
        piggyProfile.PiggyFeatureUnLock = -1;
    }

    public void UpgradePiggy()
    {
        if (piggyProfile.CurrentlevelPiggy < dataPiggy.Count - 1)
        {
            piggyProfile.CurrentlevelPiggy = piggyProfile.CurrentlevelPiggy + 1;
        }
    }

    public void ClaimReward()
    {
        if (!IsPiggyFullPercent || GetStatePiggy() != StatePiggy.PiggyCollectPercent)
        {
            return;
        }
        int gemReward = (int)dataPiggy[piggyProfile.CurrentlevelPiggy].gemValue;

        piggyProfile.CurrentPercentToReward = 0;
        piggyProfile.TimeStartCoolDown = Singleton<TimeServer>.Instance.CurrentTime.ToString("o");
        piggyProfile.PiggyHasCoolDowned = 0;
        DataController.instance.UserProfile.UpdateReward(TypeGift.DIAMOND, gemReward);

        UpdateIconValue();
        this.PostEvent(EventID.PIGGY_CLAIMED);
    }

    public void CollectPercentPiggy(TypeCollectPiggy type, long amount)
    {
        if (amount <= 0 || IsPiggyFullPercent)
        {
            return;
        }
        if (GetStatePiggy() != StatePiggy.PiggyCollectPercent)
        {
            return;
        }

        DataPiggyBank data = dataPiggy[piggyProfile.CurrentlevelPiggy];
        float amountGain1Percent = 0;
        switch (type)
        {
            case TypeCollectPiggy.Coin:
                amountGain1Percent = data.goldGain1Percent;
                break;
            case TypeCollectPiggy.Diamod:
                amountGain1Percent = data.gemGain1percent;
                break;
            case TypeCollectPiggy.GoldCash:
                amountGain1Percent = data.goldCashGain1percent;
                break;
            case TypeCollectPiggy.Fuel:
                amountGain1Percent = data.fuelGain1Percent;
                break;
        }
        if (amountGain1Percent <= 0)
        {
            return;
        }

        float percent = piggyProfile.CurrentPercentToReward + amount / amountGain1Percent;
        if (percent >= 100.0f)
        {
            percent = 100.0f;
        }
        piggyProfile.CurrentPercentToReward = percent;

        UpdateIconValue();
        if (IsPiggyFullPercent)
        {
            this.PostEvent(EventID.PIGGY_FULLPERCENT);
        }
    }

    private bool IsCoolDowning()
    {
        if (string.IsNullOrEmpty(piggyProfile.TimeStartCoolDown))
        {
            return false;
        }
        DateTime timeStart = DateTime.Parse(piggyProfile.TimeStartCoolDown);
        float timePassed = TimeManager.CaculateTime(timeStart, Singleton<TimeServer>.Instance.CurrentTime);
        return timePassed < dataPiggy[piggyProfile.CurrentlevelPiggy].cooldown * 3600;
    }

    private void CheckUnlock()
    {
        if (piggyProfile.PiggyFeatureUnLock != 0)
        {
            return;
        }
        if (DataController.instance.UserProfile.dataPlayer.level < dataPiggy[0].levelUnlock)
        {
            return;
        }
        piggyProfile.PiggyFeatureUnLock = 1;
        this.PostEvent(EventID.PIGGY_UNLOCKED);
    }

    private void CheckCoolDownDone()
    {
        if (string.IsNullOrEmpty(piggyProfile.TimeStartCoolDown) || IsCoolDowning())
        {
            return;
        }
        piggyProfile.TimeStartCoolDown = string.Empty;
        piggyProfile.PiggyHasCoolDowned = 1;
        UpdateIconValue();
        this.PostEvent(EventID.PIGGY_COOL_DOWN_DONE);
    }

    private void UpdateIconValue()
    {
        if (PiggyIconValue.instance != null)
        {
            PiggyIconValue.instance.OnPercentToRewardChange(piggyProfile.CurrentPercentToReward);
        }
    }
}
