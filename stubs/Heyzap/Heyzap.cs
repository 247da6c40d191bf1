// Stand-in for the Heyzap ads SDK. No ad network is reached: an ad is always available, and Show logs
// the ad and calls the listener with "show", for an incentivized ad then its result, and "hide".
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        /// <summary>
        /// The options argument is ignored and publisherId is only logged, whereas the real Start
        /// initializes the SDK with both.
        /// </summary>
        public static void Start(string publisherId, int options)
        {
            Debug.Log("Heyzap: started for " + publisherId);
        }
    }

    public class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener s_Listener;

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            s_Listener = listener;
        }

        public static bool IsAvailable()
        {
            return true;
        }

        public static void Show()
        {
            Debug.Log("Heyzap: interstitial ad shown");
            if (s_Listener != null) s_Listener("show", string.Empty);
            if (s_Listener != null) s_Listener("hide", string.Empty);
        }
    }

    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener s_Listener;

        /// <summary>Stand-in only: false makes the next videos end unwatched, for tests.</summary>
        public static bool watchedToEnd = true;

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            s_Listener = listener;
        }

        public static bool IsAvailable()
        {
            return true;
        }

        public static void Fetch()
        {
            Debug.Log("Heyzap: video ad fetched");
        }

        public static void Show()
        {
            Debug.Log("Heyzap: video ad shown");
            if (s_Listener == null) return;
            s_Listener("show", string.Empty);
            s_Listener(watchedToEnd ? "incentivized_result_complete" : "incentivized_result_incomplete", string.Empty);
            s_Listener("hide", string.Empty);
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";

        public string Position;
    }

    public class HZBannerAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener s_Listener;

        public static void ShowWithOptions(HZBannerShowOptions showOptions)
        {
            Debug.Log("Heyzap: banner ad shown at the " + showOptions.Position);
            if (s_Listener != null) s_Listener("loaded", string.Empty);
        }

        public static void Destroy()
        {
            Debug.Log("Heyzap: banner ad destroyed");
        }

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            s_Listener = listener;
        }
    }
}
