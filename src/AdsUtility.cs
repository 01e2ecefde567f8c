using System;
using ConsoliDLL.NET;
using Stores;

/// <summary>
/// The game's ads, on ConsoliAds; none after removeAds().
/// </summary>
public static class AdsUtility {
    // The placements CharacterSelection shows by hand.
    private const int InterstitialPlacement = 3;
    private const int RewardedPlacement = 7;

    // The menus pass false; the same placement serves every screen.
    public static void showAd(bool fromGameplay)
    {
        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(InterstitialPlacement);
        }
    }

    public static void showRewardedVideo(RewardedVideoListenrer listener)
    {
        if (!ConsoliAds.Instance.IsRewardedVideoAvailable(RewardedPlacement))
        {
            UnityEngine.Debug.Log("Rewarded video not available");
            return;
        }
        Action completed = null;
        completed = () =>
        {
            ConsoliAds.onRewardedVideoAdCompletedEvent -= completed;
            listener.RewardedVideoComplete();
            ConsoliAds.Instance.LoadRewarded(RewardedPlacement);
        };
        ConsoliAds.onRewardedVideoAdCompletedEvent += completed;
        ConsoliAds.Instance.ShowRewardedVideo(RewardedPlacement);
    }

    public static void removeAds()
    {
        Preferences.Instance.RemoveAds = 1;
    }

    public static void hideBanner()
    {
        ConsoliAds.Instance.HideBanner();
    }
}
