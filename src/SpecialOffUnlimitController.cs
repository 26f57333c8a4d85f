/*
 * Runs the unlimited-energy special offer panel, which picks one of three price tiers from player
 * level, the date of the last showing and the tier shown then. It keeps that state in PlayerPrefs:
 * the last tier, a per-tier "already shown" flag and the time of the last showing. InitConstant
 * must run before the other members, because it hooks the view, the manager and the timer and
 * purchase events. It then records the current tier and day before InitState fills in the prices.
 * SpecialOfferManager asks IsAllowShow and GetTimeSpanCountDown to decide whether to start this
 * offer and for how long.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpecialOffUnlimitController : AbsSpecialOfferController
{
    private SpecialOfferUnlimitView view;
    private SpecialOfferManager manager;
    [SerializeField]
    private ShopDataSpecialPack gemPacks;
    /// <summary>
    /// Format key with one slot per tier index, so each tier keeps its own shown flag, for example
    /// "..._OFFER_1".
    /// </summary>
    private const string KEY_SHOWED_INDEX_SPECIAL_OFFER = "KEY_SHOWED_INDEX_SPECIAL_OFFER_{0}";

    /// <summary>
    /// Holds DateTime.ToBinary of the last showing as a string. Its presence alone decides whether
    /// tier selection uses level or history.
    /// </summary>
    private const string KEY_SAVED_DATE_TIME = "UNLIMITED_ENERGY_KEY_SAVED_DATE_TIME";
    private const string KEY_LAST_INDEX_SAVE = "UNLIMITED_ENERGY_KEY_LAST_INDEX_SAVE";


    /// <summary>
    /// Tier index chosen at the last InitConstant; it indexes gemPacks.specialPackInfor. It is 0
    /// when never saved.
    /// </summary>
    private int LastIndexSave
    {
        get
        {
            return PlayerPrefs.GetInt(KEY_LAST_INDEX_SAVE, 0);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_LAST_INDEX_SAVE, value);
        }
    }
    private bool IsHasDaySave
    {
        get
        {
            return PlayerPrefs.HasKey(KEY_SAVED_DATE_TIME);
        }
    }
    /// <summary>
    /// The tier is computed before SaveToday, so IsNewDay still compares against the previous
    /// showing. After SaveToday every later call on the same day takes the same-day branch, so
    /// InitState prices the tier stored here.
    /// </summary>
    public override void InitConstant()
    {
        base.InitConstant();
        view = GetComponent<SpecialOfferUnlimitView>();
        view.InitConstant(this);
        view.SetContentChat(gemPacks.Description);
        manager = UISceneMenuController.instance.specialOfferController;
        EventMainMenuManager.instance.delegateOnSpecialTimeChange += ShowTimeCountDown;
        dataController.inAppController.OnBoughtItemNonConsume += OnBuyDone;
        EventMainMenuManager.instance.delegateOnSpecialOfferCountDone += OnSpecialOfferCountDone;
        int currentIndex = GetIndexSpecialPackByLevel();
        LastIndexSave = currentIndex;
        AudioAssistant.Shot("mascot_show");
        if (!IsIndexShowed(currentIndex))
        {
            SetIndexShowed(currentIndex);
        }
        SaveToday();
        InitState();
    }

    private void OnDestroy()
    {
        dataController.inAppController.OnBoughtItemNonConsume -= OnBuyDone;
        EventMainMenuManager.instance.delegateOnSpecialTimeChange -= ShowTimeCountDown;
        EventMainMenuManager.instance.delegateOnSpecialOfferCountDone -= OnSpecialOfferCountDone;
    }

    private void OnSpecialOfferCountDone()
    {
        gameObject.SetActive(false);
    }

    private void SaveToday()
    {
        DateTime now = DateTime.Now;
        PlayerPrefs.SetString(KEY_SAVED_DATE_TIME, now.ToBinary().ToString());
    }

    /// <summary>
    /// Product index of the stored tier, not the base pack. OnBuyDone compares purchase ids against
    /// it.
    /// </summary>
    public override int GetIndexPack()
    {
        return gemPacks.specialPackInfor[LastIndexSave].packageStringIndex;
    }

    private DateTime GetSavedDate()
    {
        string binaryStr = PlayerPrefs.GetString(KEY_SAVED_DATE_TIME);
        // Throws on a missing key, so callers check IsHasDaySave first; IsNewDay relies on its
        // callers doing that.
        return DateTime.FromBinary(Int64.Parse(binaryStr));
    }

    public override int GetIdPack()
    {
        return (int)gemPacks.idPack;
    }

    /// <summary>
    /// The old price is the base pack and the new price is the current tier's pack. Each uses the
    /// store price string when CheckPrice returns one, and otherwise the configured price prefixed
    /// with "$ ".
    /// </summary>
    public override void InitState()
    {
        base.InitState();
        view.InitState();
        string newStr = null;
        string oldStr = null;
        if (gemPacks.consumType == ConsumType.CONSUMABLE)
        {
            oldStr = dataController.inAppController.CheckPrice(StringHelper.listPackageIdConsumable[gemPacks.packageStringIndex]);
        }
        else
        {
            oldStr = dataController.inAppController.CheckPrice(StringHelper.listPackageIdNonConsumable[gemPacks.packageStringIndex]);
        }
        if (oldStr == null)
        {
            oldStr =  string.Format("$ {0}",gemPacks.GetPriceFloat());
        }
        view.SetOldPrice(oldStr);
        int curIndex = GetIndexSpecialPackByLevel();
        if (gemPacks.consumType == ConsumType.CONSUMABLE)
        {
            newStr = dataController.inAppController.CheckPrice(StringHelper.listPackageIdConsumable[gemPacks.specialPackInfor[curIndex].packageStringIndex]);
        }
        else
        {
            newStr = dataController.inAppController.CheckPrice(StringHelper.listPackageIdNonConsumable[gemPacks.specialPackInfor[curIndex].packageStringIndex]);
        }
        if (newStr == null)
        {
            newStr = string.Format("$ {0}",gemPacks.specialPackInfor[curIndex].newPrice);
        }
        view.SetOfferNewPrice(newStr, gemPacks.specialPackInfor[curIndex].percentSaleOff);


    }
    private bool IsIndexShowed(int index)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_SHOWED_INDEX_SPECIAL_OFFER, index), 0) == 1;
    }
    private void SetIndexShowed(int index)
    {
        PlayerPrefs.SetInt(string.Format(KEY_SHOWED_INDEX_SPECIAL_OFFER, index), 1);
    }

    /// <summary>
    /// First showing: level below 15 gives tier 0, 15 to 24 gives 1, 25 and up gives 2. On the same
    /// day the stored tier is kept, except that tier 1 moves to 2 once level reaches 25. On a new
    /// day the stored tier steps up by one, capped at 2, so 0 becomes 1 and 2 stays 2.
    /// </summary>
    public override int GetIndexSpecialPackByLevel()
    {
        int level = DataController.instance.UserProfile.dataPlayer.level;
        if (!IsHasDaySave)
        {
            if (level < 15)
            {
                return 0;
            }
            else if (level >= 15 && level < 25)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        if (!IsNewDay())
        {
            if (LastIndexSave == 1)
            {
                if (level < 25)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            return LastIndexSave;
        }
        int newIndex = LastIndexSave;
        if (newIndex < 2)
        {
            newIndex++;
        }
        return newIndex;
    }

    public void OnClickBuy()
    {
        // Buys the current tier's pack from the non-consumable id list, whatever the consumType.
        string packId = StringHelper.listPackageIdNonConsumable[gemPacks.specialPackInfor[GetIndexSpecialPackByLevel()].packageStringIndex];
        dataController.inAppController.BuyProductID(packId);
    }

    private void OnBuyDone(int id)
    {
        // The purchase event fires for every non-consumable, so only the stored tier's product is
        // handled here.
        if (GetIndexPack() != id)
        {
            return;
        }
        manager.OnCurrentPackBought();
        // The manager is told about the purchase even when the panel is hidden; the heart effect
        // and closing happen only while it is visible.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        view.ShowHeartFx();
        gameObject.SetActive(false);
    }

    private void ShowTimeCountDown(TimeSpan spanner)
    {
        // TotalHours is cast so hours can go past 24: 26 h 5 min 3 s shows as "26:05:03".
        string timeStr = string.Format("{0:00}:{1:00}:{2:00}", (int)spanner.TotalHours, spanner.Minutes, spanner.Seconds);
        view.ShowCounter(timeStr);
    }

    /// <summary>
    /// Offer duration comes from the current tier's hour, minute and second fields.
    /// </summary>
    public override TimeSpan GetTimeSpanCountDown()
    {
        int levelSpecialPack = GetIndexSpecialPackByLevel();
        SpecialPackInfor specialPackInfor =
            gemPacks.specialPackInfor[levelSpecialPack];
        return new TimeSpan(specialPackInfor.hourAvailable, specialPackInfor.minuteAvailable,
            specialPackInfor.secondAvailable);
    }

    /// <summary>
    /// Never shown while the player has unlimited energy or once the current tier has been shown.
    /// Otherwise it shows when fuel is exactly 0, or when a day has passed since the last showing.
    /// </summary>
    public override bool IsAllowShow()
    {
        if (DataController.instance.UserProfile.dataPlayer.isUnlimitedEnergy)
        {
            return false;
        }
        int curIndex = GetIndexSpecialPackByLevel();
        if (IsIndexShowed(curIndex))
        {
            return false;
        }
        else
        {
            return (DataController.instance.UserProfile.dataPlayer.fuel == 0) ||
                (IsHasDaySave && IsNewDay());
        }
    }

    private bool IsNewDay()
    {
        DateTime lastDay = GetSavedDate();
        DateTime now = DateTime.Now;
        // Compares calendar dates only, so 23:59 and 00:01 of the next day count as a new day.
        return !(lastDay.Date.CompareTo(now.Date) == 0);
    }
}
