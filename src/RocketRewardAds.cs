/*
 * The rewarded-video ad placement. IsReady tells whether an ad can be shown now; Show plays one,
 * calls onOpen as it starts and onClose with the result (Finished, Skipped or Failed) when it
 * closes, and reports the result with its reason to analytics.
 */
using System;

public class RocketRewardAds : Singleton<RocketRewardAds>
{
    private bool isShowing;

    public bool IsReady()
    {
        return !isShowing && RewardedVideoAd.IsReady();
    }

    public void Show(Action onOpen, Action<ShowResult> onClose, VideoReason reason)
    {
        if (!IsReady())
        {
            OnClose(onClose, reason, ShowResult.Failed);
            return;
        }

        isShowing = true;
        if (onOpen != null)
        {
            onOpen();
        }
        RewardedVideoAd.Show((ShowResult result) =>
        {
            isShowing = false;
            OnClose(onClose, reason, result);
        });
    }

    private void OnClose(Action<ShowResult> onClose, VideoReason reason, ShowResult result)
    {
        AnalyticsLog.LogEvent("rewarded_video", "reason", reason.ToString(), "result", result.ToString());
        if (onClose != null)
        {
            onClose(result);
        }
    }
}
