/// <summary>
/// Kinds of rewarded video ad, logged by name in analytics events.
/// </summary>
public enum AdsType
{
    none,
    offer1,
    offer2,
    offer3,
    offer4,
    energy,
    play_continue,
    watch_ads_daily,
    watch_box
}
