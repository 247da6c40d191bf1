/*
 * Wraps the Heyzap ad SDK: Start launches the SDK and prefetches a rewarded video, then the class
 * shows interstitial, rewarded video and bottom banner ads unless the no-ads purchase flag is set
 * in PlayerPrefs. The interstitial and video methods each install a new display listener right
 * before showing, so the latest request owns the callbacks that mute sound during the ad, restore
 * the saved mute setting afterwards and grant rewards through the GameManager and
 * GamePanelController singletons.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ADSController : MonoBehaviour {

	public static ADSController s_instance;
	/// <summary>
	/// When the static field is null, the getter searches the scene and caches what it finds.
	/// </summary>
	public static ADSController Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<ADSController>();
			}
			return s_instance;
		}
	}

    public bool didGetBanner = false;

	// Use this for initialization
	void Start () {
        StartHeyzapAd();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Reward codes passed as whichType to ShowVideoAds; CROSS_LEVEL grants nothing beyond counting
    /// the view.
    /// </summary>
    public const int SKIP_LEVEL = 1;
	public const int CLICK_2_HINTS = 2;
	public const int GET_HINT = 3;
    public const int CROSS_LEVEL = 4;


	private static Heyzap.HZInterstitialAd.AdDisplayListener vl;
    private static Heyzap.HZBannerAd.AdDisplayListener vm;
	//-------------------
	public void ShowInterstitialAD(int whichType) {
		if (!IsNoAdsInAppPurchased()) {
			Heyzap.HZInterstitialAd.AdDisplayListener interstitialListener = delegate(string adState, string adTag) {
				if (adState.Equals ("show")) {
					TSSoundController.Instance.MuteAllSound(true);
				}

				if (adState.Equals("hide")) {
					// IsMute of 0 means sound on, so after the ad the player's own choice is
					// restored rather than sound being forced back on.
					int mute = PlayerPrefs.GetInt("IsMute", 0);
					if (mute == 0) {
						TSSoundController.Instance.MuteAllSound(false);
					}
					else {
						TSSoundController.Instance.MuteAllSound(true);
					}
				}

				if (adState.Equals("click")) {
				}

				if (adState.Equals("failed")) {
				}

				if (adState.Equals("available")) {
					GameManager.Instance.AddVideoWatchedCount (1);
				}

				if (adState.Equals("fetch_failed")) {
				}

				if (adState.Equals("audio_starting")) {

				}

				if (adState.Equals("audio_finished")) {

				}
			};

			Heyzap.HZInterstitialAd.SetDisplayListener(interstitialListener);

			if (Heyzap.HZInterstitialAd.IsAvailable()) {
				Heyzap.HZInterstitialAd.Show();
			}
				
		}
	}



    public void ShowVideoAds(int whichType) {
		if (!IsNoAdsInAppPurchased()) {
	        Heyzap.HZIncentivizedAd.AdDisplayListener videoListener = delegate(string adState, string adTag) {
	            if (adState.Equals("show")) {
	                TSSoundController.Instance.MuteAllSound(true);
	            }

	            if (adState.Equals("hide")) {
					int mute = PlayerPrefs.GetInt("IsMute", 0);
					if (mute == 0) {
						TSSoundController.Instance.MuteAllSound(false);
					}
					else {
						TSSoundController.Instance.MuteAllSound(true);
					}
	            }

	            // Rewards come only on a completed view, e.g. CLICK_2_HINTS adds two hints; an
	            // incomplete view still counts as watched.
	            if (adState.Equals("incentivized_result_complete")) {
					if (whichType == SKIP_LEVEL) {
						GamePanelController.Instance.DoSkipLevel();
					}
					else if (whichType == CLICK_2_HINTS) {
						GameManager.Instance.AddHintCount (2);
					}
					else if (whichType == GET_HINT) {
						GameManager.Instance.AddHintCount (1);
					}
					else if (whichType == CROSS_LEVEL) {

					}
					GameManager.Instance.AddVideoWatchedCount (1);
	                
	            }

	            if (adState.Equals("incentivized_result_incomplete")) {
					GameManager.Instance.AddVideoWatchedCount (1);
	            }
	        };

	        Heyzap.HZIncentivizedAd.SetDisplayListener(videoListener);

	        if (Heyzap.HZIncentivizedAd.IsAvailable()) {
	            Heyzap.HZIncentivizedAd.Show();
	        }
		}
    }
		
    /// <summary>
    /// Returns true only when a rewarded video is ready; otherwise it starts a fetch so a later
    /// call can succeed.
    /// </summary>
    public bool isADSReady()
    {
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            return true;
        }

        Heyzap.HZIncentivizedAd.Fetch();
        return false;
    }
//________________________________________
	public void SetNoAds() {
        // The flag persists across sessions, and the banner is removed at once.
        PlayerPrefs.SetInt("NoAdsInAppBought", 1);
        Heyzap.HZBannerAd.Destroy();
	}

	public bool IsNoAdsInAppPurchased() {
		// A missing key reads as 0 (not bought); any nonzero value counts as bought.
		if (PlayerPrefs.GetInt("NoAdsInAppBought") == 0)
			return false;
		return true;
	}
	
//________________ banner Ad ________
    public void ShowBannerAds() {
		if (!IsNoAdsInAppPurchased()) {
	        Heyzap.HZBannerShowOptions showOptions = new Heyzap.HZBannerShowOptions();
	        showOptions.Position = Heyzap.HZBannerShowOptions.POSITION_BOTTOM;
	        Heyzap.HZBannerAd.ShowWithOptions(showOptions);


		}

		//banner
		Heyzap.HZBannerAd.AdDisplayListener bannerListener = delegate(string adState, string adTag) {
			if (adState == "loaded")
			{
			}
			if (adState == "error")
			{
			}
			if( adState == "click")
			{
			}
		};

		Heyzap.HZBannerAd.SetDisplayListener(bannerListener);
    }

    public void StartHeyzapAd()
    {
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        // Prefetching here lets isADSReady report true soon after launch.
        Heyzap.HZIncentivizedAd.Fetch();
        didGetBanner = false;
    }

    public void DestoryAllAds()
    {
        Heyzap.HZBannerAd.Destroy();
    }
}
