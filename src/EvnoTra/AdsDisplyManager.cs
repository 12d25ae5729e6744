/*
 * Wraps the RewardBasedVideoAd singleton from Google Mobile Ads. Start subscribes the handlers and
 * requests the first ad with AdUnitId, and the callback waits in a field between Show and the
 * reward event.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// Keeps one rewarded video loaded. ShowNewAd shows it and runs the callback when the ad
    /// rewards; the next ad is loaded when it closes.
    /// </summary>
    public class AdsDisplyManager : Singleton<AdsDisplyManager>
    {
        public string AdUnitId;

        private RewardBasedVideoAd rewardBasedVideo;
        private Action rewardCallback;

        private void Start()
        {
            rewardBasedVideo = RewardBasedVideoAd.Instance;

            rewardBasedVideo.OnAdLoaded += (sender, args) => Debug.Log("Rewarded video loaded");
            rewardBasedVideo.OnAdFailedToLoad += (sender, args) => Debug.Log("Rewarded video failed to load: " + args.Message);
            rewardBasedVideo.OnAdRewarded += HandleAdRewarded;
            rewardBasedVideo.OnAdClosed += HandleAdClosed;

            RequestAd();
        }

        private void RequestAd()
        {
            rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), AdUnitId);
        }

        public bool IsAdLoaded()
        {
            return rewardBasedVideo != null && rewardBasedVideo.IsLoaded();
        }

        public void ShowNewAd(Action callback)
        {
            if (IsAdLoaded())
            {
                // The callback is kept only when an ad is loaded. Otherwise ShowNewAd does nothing
                // and the callback never runs.
                rewardCallback = callback;
                rewardBasedVideo.Show();
            }
        }

        private void HandleAdRewarded(object sender, Reward args)
        {
            if (rewardCallback != null)
                rewardCallback();

            // Cleared after use, so one show pays out at most once.
            rewardCallback = null;
        }

        private void HandleAdClosed(object sender, EventArgs args)
        {
            // Requesting on close keeps an ad ready for the next ShowNewAd.
            RequestAd();
        }
    }
}
