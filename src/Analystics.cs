/*
 * Analytics facade: one method per game event, each sent to the analytics service as an event
 * name with named parameters, and the player's currencies, level, mission level and zone kept
 * as user properties (the U_ keys).
 */
using System.Collections.Generic;

public static class Analystics
{
    public const string U_COIN = "u_coin";
    public const string U_GEAR = "u_gear";
    public const string U_GEM = "u_gem";
    public const string U_LEVEL = "u_level";
    public const string U_MISSION_LEVEL = "u_mission_level";
    public const string U_ZONE = "u_zone";

    /// <summary>
    /// Static, so it holds for the whole run of the app; Init sets it and returns early on every
    /// later call.
    /// </summary>
    private static bool isInit;

    /// <summary>
    /// Copies the saved player's currencies, level and zone into the user properties; it reads
    /// DataController.instance.UserProfile.dataPlayer, so the profile must be loaded before the
    /// first call.
    /// </summary>
    public static void Init()
    {
        if (isInit)
        {
            return;
        }
        // Set before the reads, so a later call returns at once even if this one stops partway.
        isInit = true;

        DataPlayer dataPlayer = DataController.instance.UserProfile.dataPlayer;
        SetProperties(U_COIN, dataPlayer.coin.ToString());
        // The property names differ from the fields: U_GEM takes diamond, U_GEAR takes goldCash
        // and, below, U_ZONE takes levelBoss.
        SetProperties(U_GEM, dataPlayer.diamond.ToString());
        SetProperties(U_GEAR, dataPlayer.goldCash.ToString());
        SetProperties(U_LEVEL, dataPlayer.level.ToString());
        SetProperties(U_ZONE, dataPlayer.levelBoss.ToString());
    }

    /// <summary>
    /// Properties are sent as strings, so callers pass numbers through ToString as Init does.
    /// </summary>
    public static void SetProperties(string key, string value)
    {
        AnalyticsLog.SetUserProperty(key, value);
    }

    #region Scene and play
    /// <summary>
    /// Each LogEvent call passes the event name and then pairs of parameter name and value, in that
    /// order.
    /// </summary>
    public static void LogSceneName(string sceneName)
    {
        AnalyticsLog.LogEvent("scene_name", "name", sceneName);
    }

    public static void LogPlay(int levelBoss, int idVehicle)
    {
        AnalyticsLog.LogEvent("play", "level_boss", levelBoss, "id_vehicle", idVehicle);
    }

    public static void LogTimePlay(int levelBoss, int idVehicle, int totalTime, int continues)
    {
        // time_play has the same parameters as play plus total_time and continues.
        AnalyticsLog.LogEvent("time_play", "level_boss", levelBoss, "id_vehicle", idVehicle,
            "total_time", totalTime, "continues", continues);
    }

    public static void LogSessionTime(int levelBoss, List<int> sessions, int totalTime, int continues)
    {
        // The per-session times go as one comma-joined string, so sessions 30, 45 and 12 arrive as
        // "30,45,12".
        AnalyticsLog.LogEvent("session_time", "level_boss", levelBoss, "sessions", string.Join(",", sessions),
            "total_time", totalTime, "continues", continues);
    }

    public static void LogEventDie(int time, int count)
    {
        AnalyticsLog.LogEvent("die", "time", time, "count", count);
    }
    #endregion

    #region Currency
    /// <summary>
    /// Reasons are sent by enum name through ToString, so renaming a reason member changes the
    /// logged value.
    /// </summary>
    public static void LogEarnCoin(ReasonEarnCoin reason, long amount)
    {
        AnalyticsLog.LogEvent("earn_coin", "reason", reason.ToString(), "amount", amount);
    }

    public static void LogEarnGem(ReasonEarnGem reason, long amount)
    {
        AnalyticsLog.LogEvent("earn_gem", "reason", reason.ToString(), "amount", amount);
    }

    public static void LogEarnGear(ReasonEarnGear reason, long amount)
    {
        AnalyticsLog.LogEvent("earn_gear", "reason", reason.ToString(), "amount", amount);
    }

    public static void LogSpentGem(ReasonSpentGem reason, long amount)
    {
        AnalyticsLog.LogEvent("spent_gem", "reason", reason.ToString(), "amount", amount);
    }

    public static void LogSpentGear(ReasonSpentGear reason, long amount)
    {
        AnalyticsLog.LogEvent("spent_gear", "reason", reason.ToString(), "amount", amount);
    }

    /// <summary>
    /// The three LogSpentCoin methods share the spent_coin event and the amount key; they differ
    /// only in how they name the upgraded thing: id_vehicle with part here, id_drone or id_pick_up
    /// below.
    /// </summary>
    public static void LogSpentCoinUpdateCar(ReasonSpentCoin reason, int idVehicle, string part, long price)
    {
        AnalyticsLog.LogEvent("spent_coin", "reason", reason.ToString(), "id_vehicle", idVehicle,
            "part", part, "amount", price);
    }

    /// <summary>
    /// The drone goes by its IdDrone name here, while LogUpgradeDrone sends it as a number under
    /// the same id_drone key.
    /// </summary>
    public static void LogSpentCoinUpdateDrone(ReasonSpentCoin reason, IdDrone idDrone, long price)
    {
        AnalyticsLog.LogEvent("spent_coin", "reason", reason.ToString(), "id_drone", idDrone.ToString(),
            "amount", price);
    }

    public static void LogSpentCoinUpdatePickUp(ReasonSpentCoin reason, IdPickUp idPickUp, long price)
    {
        AnalyticsLog.LogEvent("spent_coin", "reason", reason.ToString(), "id_pick_up", idPickUp.ToString(),
            "amount", price);
    }
    #endregion

    #region Upgrade
    public static void LogUpgradeArmor(int idVehicle, int level)
    {
        AnalyticsLog.LogEvent("upgrade_armor", "id_vehicle", idVehicle, "level", level);
    }

    public static void LogUpgradeMachineGun(int idVehicle, int level)
    {
        AnalyticsLog.LogEvent("upgrade_machine_gun", "id_vehicle", idVehicle, "level", level);
    }

    public static void LogUpgradeExtraGun(int idVehicle, int level)
    {
        AnalyticsLog.LogEvent("upgrade_extra_gun", "id_vehicle", idVehicle, "level", level);
    }

    public static void LogUpgradeAdvanceGun(int idVehicle, int level)
    {
        AnalyticsLog.LogEvent("upgrade_advance_gun", "id_vehicle", idVehicle, "level", level);
    }

    public static void LogUpgradeDrone(int id, int level)
    {
        AnalyticsLog.LogEvent("upgrade_drone", "id_drone", id, "level", level);
    }

    public static void LogUpgradeLab(int id, int level)
    {
        // The lab's id is logged under id_pick_up, the same key LogSpentCoinUpdatePickUp uses for
        // its IdPickUp name.
        AnalyticsLog.LogEvent("upgrade_lab", "id_pick_up", id, "level", level);
    }

    public static void LogUpgradeMaxFuel(int maxFuel)
    {
        AnalyticsLog.LogEvent("upgrade_max_fuel", "max_fuel", maxFuel);
    }

    /// <summary>
    /// Like upgrade_max_fuel it carries only max_fuel, so buy_fuel is told apart from it by event
    /// name alone.
    /// </summary>
    public static void LogBuyFuel(int maxFuel)
    {
        AnalyticsLog.LogEvent("buy_fuel", "max_fuel", maxFuel);
    }
    #endregion

    #region Progress
    public static void LogBuyCar(int idVehicle)
    {
        AnalyticsLog.LogEvent("buy_car", "id_vehicle", idVehicle);
    }

    public static void LogNewCar(NewCarState state)
    {
        AnalyticsLog.LogEvent("new_car", "state", state.ToString());
    }

    /// <summary>
    /// open_box is the only event here sent with no parameters.
    /// </summary>
    public static void LogOpenBox()
    {
        AnalyticsLog.LogEvent("open_box");
    }

    public static void LogUnlockZone(int zone)
    {
        AnalyticsLog.LogEvent("unlock_zone", "zone", zone);
    }

    public static void LogUserLevelExp(int level)
    {
        AnalyticsLog.LogEvent("user_level", "level", level);
    }

    public static void LogIAP(int idPack, int price, int dayPlay, int level, int levelBoss, int sessionTimeLatest, string scene)
    {
        // Sends seven parameters in one event; price is an int and scene a free string, both
        // logged as given.
        AnalyticsLog.LogEvent("iap", "id_pack", idPack, "price", price, "day_play", dayPlay, "level", level,
            "level_boss", levelBoss, "session_time_latest", sessionTimeLatest, "scene", scene);
    }
    #endregion

    #region Video reward ads
    /// <summary>
    /// The five video-reward events share the ads_type key with the AdsType name, so an ad's show,
    /// finish, skip, fail and close events can be matched by type.
    /// </summary>
    public static void LogShowVideoRewardAds(AdsType adsType)
    {
        AnalyticsLog.LogEvent("video_reward_show", "ads_type", adsType.ToString());
    }

    public static void LogFinishedVideoRewardAds(AdsType adsType)
    {
        AnalyticsLog.LogEvent("video_reward_finished", "ads_type", adsType.ToString());
    }

    public static void LogSkippedVideoRewardAds(AdsType adsType)
    {
        AnalyticsLog.LogEvent("video_reward_skipped", "ads_type", adsType.ToString());
    }

    public static void LogFailledVideoRewardAds(AdsType adsType)
    {
        AnalyticsLog.LogEvent("video_reward_failed", "ads_type", adsType.ToString());
    }

    public static void LogCloseVideoRewardAds(AdsType adsType)
    {
        AnalyticsLog.LogEvent("video_reward_close", "ads_type", adsType.ToString());
    }
    #endregion
}
