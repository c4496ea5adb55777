// Stand-in for the ad plug-in: no ad service is reached. Loading an ad makes it ready, showing it
// uses it up and prints what it shows, and a rewarded video that is shown raises onRewarded and
// then onAdClosed to the handlers.
using UnityEngine;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class Admob
    {
        internal static Admob instance;
        private bool interstitialReady, rewardedVideoReady;
        public event AdmobEventHandler rewardedVideoEventHandler;

        public static Admob Instance() { return instance ?? (instance = new Admob()); }

        public void initAdmob(string bannerID, string fullID) { Debug.Log("Ads set up: " + bannerID + ", " + fullID); }
        public void setTesting(bool testing) { }
        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Debug.Log("Ad: banner " + instanceName + " " + size.Width + "x" + size.Height);
        }

        public void loadInterstitial() { interstitialReady = true; }
        public bool isInterstitialReady() { return interstitialReady; }
        public void showInterstitial()
        {
            interstitialReady = false;
            Debug.Log("Ad: interstitial shown");
        }

        public void loadRewardedVideo(string id) { rewardedVideoReady = true; }
        public bool isRewardedVideoReady() { return rewardedVideoReady; }
        public void showRewardedVideo()
        {
            rewardedVideoReady = false;
            Debug.Log("Ad: rewarded video shown");
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onRewarded, "");
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public static class AdPosition
    {
        public const int BOTTOM_RIGHT = 6;
    }

    public static class AdmobEvent
    {
        public const string onRewarded = "onRewarded";
        public const string onAdClosed = "onAdClosed";
    }
}
