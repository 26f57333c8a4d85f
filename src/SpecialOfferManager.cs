/*
 * Schedules special offers in the lobby with two persistent CounterRegen timers. One times the
 * running offer and the other times the cooldown before sales may start again. State lives in
 * PlayerPrefs: whether an offer is running, which controller and tier it uses, and whether sales
 * are allowed. Init restores a running offer or picks the first eligible controller. The caller is
 * expected to call UpdateEachSecond, which pushes the remaining time to the lobby and, through an
 * event, to the offer panel. When the offer timer ends, OnCountSpecialDone clears the offer and
 * starts the cooldown.
 */
using System;
using UnityEngine;

public class SpecialOfferManager : MonoBehaviour
{
    [SerializeField]
    private AbsSpecialOfferController[] listSpecialOffer;
    [SerializeField]
    private LobbyScreenView lobbyView;
    /// <summary>
    /// counterSalePack times the offer being shown and counterAvailable times the gap between
    /// sales. Both default to 100 hours until ChangeDefaultSpan sets a real span.
    /// </summary>
    private CounterRegen counterSalePack;
    private CounterRegen counterAvailable;
    private const string KEY_COUNTER_SPECIAL_OFFER = "KEY_COUNTER_SPECIAL_OFFER";
    private const string KEY_SPECIAL_HAVE_SHOWING_PACK = "KEY_SPECIAL_HAVE_SHOWING_PACK";
    private const string KEY_SPECIAL_CURRENT_OFFER = "KEY_SPECIAL_CURRENT_OFFER";
    private const string KEY_IS_AVAILABLE_TO_SALE = "KEY_IS_AVAILABLE_TO_SALE";
    private const string KEY_COUNTER_AVAILABLE = "KEY_COUNTER_AVAILABLE";
    private const string KEY_SAVE_CURRENT_INDEX_SALE = "KEY_SAVE_CURRENT_INDEX_SALE";

    /// <summary>
    /// Index into listSpecialOffer of the offer being shown, used to reopen its panel.
    /// </summary>
    private int CurrentOffer
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_SPECIAL_CURRENT_OFFER, 0);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_SPECIAL_CURRENT_OFFER, value);
        }
    }
    public int CurrentIndexSale
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_SAVE_CURRENT_INDEX_SALE, 0);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_SAVE_CURRENT_INDEX_SALE, value);
        }
    }
    public bool IsHavingPack
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_SPECIAL_HAVE_SHOWING_PACK, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(KEY_SPECIAL_HAVE_SHOWING_PACK, value ? 1 : 0);
        }
    }
    /// <summary>
    /// Stored inverted, with 0 meaning available, so an absent key reads as available on first run.
    /// </summary>
    public bool IsSaleAvailable
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_IS_AVAILABLE_TO_SALE, 0) == 0;
        }
        set
        {
            PlayerPrefs.SetInt(KEY_IS_AVAILABLE_TO_SALE, value ? 0 : 1);
        }
    }

    /// <summary>
    /// Ending the cooldown only re-enables sales. A new offer is chosen the next time Init runs.
    /// </summary>
    private void OnCountAvaialableDone(int amount, bool doneInGame)
    {
        IsSaleAvailable = true;
    }

    /// <summary>
    /// counterAvailable is created before the early return so the cooldown keeps running and can
    /// re-enable sales. The offer counter and the restore or pick step run only while sales are
    /// allowed.
    /// </summary>
    public void Init()
    {
        counterAvailable = CounterRegen.CreateACounter(KEY_COUNTER_AVAILABLE, new TimeSpan(100, 0, 0), OnCountAvaialableDone, null);
        EventMainMenuManager.instance.delegateOnClickSpecial += OpenCurrentOffer;
        if (!IsSaleAvailable)
        {
            return;
        }
        counterSalePack = CounterRegen.CreateACounter(KEY_COUNTER_SPECIAL_OFFER, new TimeSpan(100, 0, 0), OnCountSpecialDone, null);
        if (IsHavingPack)
        {
            AbsSpecialOfferController specialPack = listSpecialOffer[CurrentOffer];
            // A restored offer reopens its panel by itself only when timePlayGame is a multiple of
            // 3, for example 0, 3 or 6.
            if (ResultCollection.Instance.timePlayGame % 3 == 0)
            {
                EventMainMenuManager.instance.OnClickOpenExtraPanel((int)specialPack.indexUI, false);
            }
            EventMainMenuManager.instance.OnSetSalePack(specialPack.GetIdPack(), specialPack.GetIndexSpecialPackByLevel());
            lobbyView.SetStateSpecialObject(true);
        }
        else
        {
            lobbyView.SetStateSpecialObject(false);
            ShowNewOffer();
        }
    }

    private void OnDestroy()
    {
        EventMainMenuManager.instance.delegateOnClickSpecial -= OpenCurrentOffer;
    }

    private void OpenCurrentOffer()
    {
        AbsSpecialOfferController specialPack = listSpecialOffer[CurrentOffer];
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)specialPack.indexUI, false);
    }

    /// <summary>
    /// Called by an offer controller after purchase. It ends the offer without starting the
    /// cooldown, unlike OnCountSpecialDone.
    /// </summary>
    public void OnCurrentPackBought()
    {
        IsHavingPack = false;
        CurrentOffer = 0;
        lobbyView.SetStateSpecialObject(false);
    }

    /// <summary>
    /// Does nothing unless an offer is running.
    /// </summary>
    public void UpdateEachSecond()
    {
        if (!IsHavingPack)
        {
            return;
        }
        ShowCounter(counterSalePack.DeltaTimeSpan());
    }

    public void ShowCounter(TimeSpan spaner)
    {
        string timeStr = string.Format("{0:00}:{1:00}:{2:00}", (int)spaner.TotalHours, spaner.Minutes, spaner.Seconds);
        lobbyView.ShowSpecialCountDown(timeStr);
        EventMainMenuManager.instance.OnSpecialTimeChange(spaner);
    }
    /// <summary>
    /// When the offer expires, it ends the offer, blocks sales and restarts the cooldown with the
    /// DataConfig gap between sales. It then raises the event that hides open offer panels.
    /// </summary>
    public void OnCountSpecialDone(int amount, bool doneInGame)
    {
        IsHavingPack = false;
        lobbyView.SetStateSpecialObject(false);
        IsSaleAvailable = false;
        TimeSpan span = new TimeSpan(DataConfig.HOURS_BETWEEN_SALES, DataConfig.MINUTES_BETWEEN_SALES, DataConfig.SECOND_BETWEEN_SALES);
        counterAvailable.ChangeDefaultSpan(span);
        counterAvailable.ResetTimeSpan();
        EventMainMenuManager.instance.OnNewSpecialOfferCountDone();
    }

    /// <summary>
    /// Checks controllers in array order and starts only the first one whose IsAllowShow is true.
    /// It sets the offer counter to that controller's duration, opens its panel and marks an offer
    /// as running. If none qualifies, nothing changes.
    /// </summary>
    private void ShowNewOffer()
    {
        for (int i = 0; i < listSpecialOffer.Length; i++)
        {
            AbsSpecialOfferController specialPack = listSpecialOffer[i];
            if (!specialPack.IsAllowShow())
            {
                continue;
            }
            CurrentIndexSale = specialPack.GetIndexSpecialPackByLevel();
            lobbyView.SetStateSpecialObject(true);
            TimeSpan timeSpan = specialPack.GetTimeSpanCountDown();
            counterSalePack.ChangeDefaultSpan(timeSpan);
            counterSalePack.ResetTimeSpan();
            EventMainMenuManager.instance.OnClickOpenExtraPanel((int)specialPack.indexUI, false);
            EventMainMenuManager.instance.OnSetSalePack(specialPack.GetIdPack(), CurrentIndexSale);
            IsHavingPack = true;
            return;
        }
    }
}
