// Stand-in for the Appodeal ads SDK: nothing is shown; it records what the game asks for and
// answers through the registered listeners synchronously.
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
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int SKIPPABLE_VIDEO = 2;
        public const int REWARDED_VIDEO = 4;

        // Stand-in state, for tests.
        /// <summary>Ad types passed to initialize (bit flags); 0 before initialize.</summary>
        public static int initializedTypes;
        /// <summary>Ad types passed to confirm (bit flags).</summary>
        public static int confirmedTypes;
        /// <summary>The ad type of the last successful show; 0 when none.</summary>
        public static int lastShown;
        /// <summary>Network names passed to disableNetwork, in call order.</summary>
        public static List<string> disabledNetworks = new List<string>();

        static IInterstitialAdListener interstitialListener;

        /// <summary>Stand-in only: forgets everything, listeners included.</summary>
        public static void Reset()
        {
            initializedTypes = 0;
            confirmedTypes = 0;
            lastShown = 0;
            disabledNetworks.Clear();
            interstitialListener = null;
        }

        public static void confirm(int adTypes)
        {
            confirmedTypes |= adTypes;
        }

        public static void disableLocationPermissionCheck()
        {
        }

        public static void disableNetwork(string network)
        {
            disabledNetworks.Add(network);
        }

        public static void initialize(string appKey, int adTypes)
        {
            initializedTypes |= adTypes;
        }

        /// <summary>True for an ad type that was initialised.</summary>
        public static bool isLoaded(int adType)
        {
            return adType != 0 && (initializedTypes & adType) == adType;
        }

        /// <summary>
        /// Shows a loaded ad: records it and tells its listener it was shown and closed
        /// (a skippable video also finishes). Returns false when the type is not loaded.
        /// </summary>
        public static bool show(int adType)
        {
            if (!isLoaded(adType))
            {
                return false;
            }
            lastShown = adType;
            if (adType == INTERSTITIAL && interstitialListener != null)
            {
                interstitialListener.onInterstitialShown();
                interstitialListener.onInterstitialClosed();
            }
            return true;
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
        }

        // No skippable video is shown here, so its listener is never called.
        public static void setSkippableVideoCallbacks(ISkippableVideoAdListener listener)
        {
        }
    }
}
