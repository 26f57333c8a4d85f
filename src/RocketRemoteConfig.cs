/*
 * Remote settings read by key. No value is ever fetched, so every key answers the default its
 * caller gives: "show_gun_demo" and "video_ads_continue_button" true, "enable_noti" false.
 */
public static class RocketRemoteConfig
{
    public static bool GetBoolConfig(string key, bool defaultValue = false)
    {
        return defaultValue;
    }
}
