// Stand-in for the rewarded-video ad network: a video is ready unless a test says otherwise, and
// showing it answers Finished at once (Failed when not ready). Each request goes to the log.
using System;
using UnityEngine;

public static class RewardedVideoAd
{
    internal static bool Ready = true;

    public static bool IsReady()
    {
        return Ready;
    }

    public static void Show(Action<ShowResult> onClose)
    {
        ShowResult result = Ready ? ShowResult.Finished : ShowResult.Failed;
        Debug.Log("RewardedVideoAd: Show -> " + result);
        if (onClose != null)
            onClose(result);
    }
}
