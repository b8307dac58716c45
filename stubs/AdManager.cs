// Stand-in for the ad network plug-in: no ads to show, so each call prints what it would show.
using System;
using UnityEngine;

public static class AdManager
{
    public static Action OnRewardedAdSuccess;
    public static Action OnRewardedAdFailed;

    public static bool ShouldShowRewardedVideoOption()
    {
        return true;
    }

    // The video counts as watched to the end.
    public static void ShowRewardedVideo()
    {
        if (OnRewardedAdSuccess != null)
        {
            OnRewardedAdSuccess();
        }
    }

    public static void FetchRewardedVideo()
    {
        Debug.Log("[ad] fetch rewarded video");
    }

    public static void ShowInterstitial()
    {
        Debug.Log("[ad] interstitial");
    }

    public static void ShowBannerAd()
    {
        Debug.Log("[ad] banner");
    }

    public static void ShowTelbetorSquare()
    {
        Debug.Log("[ad] Telbetor square");
    }
}
