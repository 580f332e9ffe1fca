// Stand-in for the Appodeal ads SDK (AppodealAds.Unity): a plain stand-in, not the SDK's code. No ad
// is loaded unless the host or a test calls Appodeal.Load; showing a loaded ad calls the listener
// registered for its kind (shown, finished, closed) and uses the ad up.
using System.Collections.Generic;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }

    public interface ISkippableVideoAdListener
    {
        void onSkippableVideoLoaded();
        void onSkippableVideoFailedToLoad();
        void onSkippableVideoShown();
        void onSkippableVideoFinished();
        void onSkippableVideoClosed();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int SKIPPABLE_VIDEO = 2;
        public const int REWARDED_VIDEO = 3;

        static readonly HashSet<int> loaded = new HashSet<int>();
        static IInterstitialAdListener interstitial;
        static ISkippableVideoAdListener skippable;
        static IRewardedVideoAdListener rewarded;
        /// <summary>Kinds of ads shown, in order (stand-in record).</summary>
        public static readonly List<int> Shown = new List<int>();

        /// <summary>Stand-in call for the host or a test: an ad of this kind is ready.</summary>
        public static void Load(int adType) => loaded.Add(adType);
        public static void Unload() { loaded.Clear(); Shown.Clear(); }

        public static bool isLoaded(int adType) => loaded.Contains(adType);
        public static void setInterstitialCallbacks(IInterstitialAdListener listener) => interstitial = listener;
        public static void setSkippableVideoCallbacks(ISkippableVideoAdListener listener) => skippable = listener;
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => rewarded = listener;

        public static bool show(int adType)
        {
            if (!loaded.Remove(adType)) return false;
            Shown.Add(adType);
            switch (adType)
            {
                case INTERSTITIAL:
                    interstitial?.onInterstitialShown();
                    interstitial?.onInterstitialClosed();
                    break;
                case SKIPPABLE_VIDEO:
                    skippable?.onSkippableVideoShown();
                    skippable?.onSkippableVideoFinished();
                    skippable?.onSkippableVideoClosed();
                    break;
                case REWARDED_VIDEO:
                    rewarded?.onRewardedVideoShown();
                    rewarded?.onRewardedVideoFinished(1, "reward");
                    rewarded?.onRewardedVideoClosed();
                    break;
            }
            return true;
        }
    }
}
