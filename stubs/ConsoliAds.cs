// Stand-in for the ConsoliAds and AdMob ad services (ConsoliDLL.NET): each ad logs what it would show, and a
// rewarded video is watched to its end at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ConsoliDLL.NET
{
    public class ConsoliAds
    {
        // The rewarded placements shown and not loaded since.
        readonly HashSet<int> shown = new HashSet<int>();

        public static ConsoliAds Instance { get; } = new ConsoliAds();

        public static event Action onRewardedVideoAdCompletedEvent;

        public void ShowInterstitial(int sceneIndex) { Debug.Log("ConsoliAds: interstitial at placement " + sceneIndex); }

        public bool IsRewardedVideoAvailable(int sceneIndex) { return !shown.Contains(sceneIndex); }

        public void ShowRewardedVideo(int sceneIndex)
        {
            if (!shown.Add(sceneIndex))
            {
                Debug.Log("ConsoliAds: no rewarded video loaded at placement " + sceneIndex);
                return;
            }
            Debug.Log("ConsoliAds: rewarded video at placement " + sceneIndex);
            if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
        }

        public void LoadRewarded(int sceneIndex) { shown.Remove(sceneIndex); }

        public void HideBanner() { Debug.Log("ConsoliAds: banner hidden"); }
    }

    public enum BigBannerPosition { Right }

    public class AdmobBigBannerAd
    {
        public static AdmobBigBannerAd Instance { get; } = new AdmobBigBannerAd();

        public void showBigBanner(BigBannerPosition position) { Debug.Log("AdMob: big banner at " + position); }
    }
}
