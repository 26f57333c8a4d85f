/*
 * Remote settings read by key. No remote-config service is reachable here, so no value is ever
 * fetched and every key answers the default its caller gives: "show_gun_demo" and
 * "video_ads_continue_button" true, "enable_noti" false.
 */
public static class RocketRemoteConfig
{
    public static bool GetBoolConfig(string key, bool defaultValue = false)
    {
        return defaultValue;
    }
}
