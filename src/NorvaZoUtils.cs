/*
 * Wraps store and social-platform actions for the game behind one scene singleton, and switches
 * each action on the isAmazon flag. On the non-Amazon path, Start activates Google Play Games as
 * the Social platform, and the leaderboard, achievement, score and login calls then go through
 * Unity's Social API. On the Amazon path most of those calls do nothing or briefly show comingText
 * through the FadeTextInAndOut coroutine. Rating, sharing and promotion build store-specific
 * addresses from PACKAGE_NAME and APP_NAME and hand work to a NativeShare component found in
 * Start, so they depend on Start having run first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class NorvaZoUtils : MonoBehaviour {

	/// <summary>
	/// Only the Instance getter sets this, so the first access runs a scene search.
	/// </summary>
	public static NorvaZoUtils s_instance;

	public bool isAmazon = false;
    public string PACKAGE_NAME = string.Empty;
	public string APPLE_ID = string.Empty;
    public string APP_NAME = string.Empty;
    /// <summary>
    /// Assigned in Start by a scene search; TestShowPromo, FetchPromo and both Share overloads
    /// dereference it.
    /// </summary>
    private NativeShare nativeShare;
    public GameObject comingText;
	/// <summary>
	/// Every call to ReportScoreImmediately sends its score to this board.
	/// </summary>
	public static string leaderboardID = GPGSIds.leaderboard_completelevels;
	/// <summary>
	/// These static callbacks are built once on first use and then reused. reportProgressAction is
	/// shared by score and achievement reports, so whichever of those two methods runs first
	/// decides which lambda both of them use.
	/// </summary>
	private static System.Action<bool> reportProgressAction;
	private static System.Action<bool> authAction;
	private static System.Action<bool> restoreAction;
	public string[] androidAchievementIds;
	public string[] iosAchievementIds;

    public static NorvaZoUtils Instance {
        get {
            if (s_instance == null) {
                // FindObjectOfType returns null when no NorvaZoUtils exists, so Instance can
                // return null and will search again on the next access.
                s_instance = FindObjectOfType<NorvaZoUtils>();
            }
 
            return s_instance;
        }
    }

    public void BuyItemDelegate()
    {
        if (isAmazon)
    	{
			// Stopping by name before restarting makes repeated taps restart the one-second
			// display, so an older coroutine cannot hide the text early.
			StopCoroutine("FadeTextInAndOut");
			StartCoroutine("FadeTextInAndOut");
    	}
    	else
    	{
			
    	}
    }
    

	public void ShowLeaderBoard()
	{
		if (isAmazon)
		{
			StopCoroutine("FadeTextInAndOut");
			StartCoroutine("FadeTextInAndOut");
		}
		else
		{
			Social.ShowLeaderboardUI();
		}
	}

	public void ShowAchievement()
	{
		if (isAmazon)
		{
			StopCoroutine("FadeTextInAndOut");
			StartCoroutine("FadeTextInAndOut");
		}
		else
		{
			Social.ShowAchievementsUI();
		}

	}

    public void TestShowPromo()
    {
        // TestShowPromo and FetchPromo share the OpenTimes key but use different thresholds. With
        // a stored value of 2, FetchPromo shows the promotion while TestShowPromo raises the count
        // to 3.
        int openTimes = PlayerPrefs.GetInt("OpenTimes", 0);
        // The counter stops rising once it reaches the threshold, so every later call shows the
        // promotion.
        if (openTimes < 3)
        {
            PlayerPrefs.SetInt("OpenTimes",openTimes + 1);
            Debug.Log("dbg  === openTimes < 3");
        }
        else
        {
            nativeShare.ShowPromotion();
            Debug.Log("dbg  === ShowPromotion");
        }
    }

    public void FetchPromo()
    {
        int openTimes = PlayerPrefs.GetInt("OpenTimes", 0);
        if (openTimes < 2)
        {
            PlayerPrefs.SetInt("OpenTimes", openTimes + 1);
        }
        else
        {
            nativeShare.ShowPromotion();
        }
    }


    /// <summary>
    /// Shows comingText by scaling it to one and hides it after one second by scaling it to zero,
    /// so the object stays active the whole time.
    /// </summary>
    IEnumerator FadeTextInAndOut()
	{
		comingText.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(1f);
		comingText.transform.localScale = Vector3.zero;
	}

	public void Rate()
	{
		if (!isAmazon)
		{
			// Both branches open a store-app scheme with the same package name; only the scheme
			// differs per store.
			Application.OpenURL("market://details?id=" + PACKAGE_NAME);
		}
		else
		{
			Application.OpenURL("amzn://apps/android?p=" + PACKAGE_NAME);
		}
	}

    public void MoreGame()
    {
        if (!isAmazon)
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
        }
        else
        {
            StopCoroutine("FadeTextInAndOut");
            StartCoroutine("FadeTextInAndOut");
        }
    }

    /// <summary>
    /// Started by OpenNorvaZoFacebookPage. The page opens on the first step and the one-second wait
    /// comes after it.
    /// </summary>
    IEnumerator OpenFacebookPage()
    {
        Application.OpenURL("fb://page/FACEBOOK_PAGE_ID");
        yield return new WaitForSeconds(1);
    }

    public void OpenNorvaZoFacebookPage()
    {
        StartCoroutine(OpenFacebookPage());
    }


	public void ReportScoreImmediately(long bestscore)
	{
		// The lambda is built only when no earlier report has created one.
		if (reportProgressAction == null)
		{
			reportProgressAction = (bool success) => {
				if (success)
				{
					object[] msgs = new object[] { "Score saved" };
				}
			};
		}
		
		// On Amazon no score is sent and the callback never runs.
		if (!isAmazon)
		{
			Social.ReportScore(bestscore,leaderboardID,reportProgressAction);
		}
		
	}
	public void ReportAchievementImmediately(int achieveIndex, double progress)
	{
		if (reportProgressAction == null)
		{
			reportProgressAction = (bool success) => {
				if (success)
				{
					object[] msgs = new object[] { "Achievement saved" };
				}
			};
		}
		
		if (!isAmazon)
		{
			// achieveIndex must lie within androidAchievementIds, or the array access throws
			// IndexOutOfRangeException.
			Social.ReportProgress(androidAchievementIds[achieveIndex], progress, reportProgressAction);
		}

	}

	public void SocialLogin()
	{
		if(authAction == null)
		{
			// On success this prints the local user's name, id and underage flag; on failure it
			// prints a short message.
			authAction = (bool success) => {
				if(success)
				{
					string outText = " Username: " + Social.localUser.userName +
						"\nUser ID: " + Social.localUser.id +
						"\nIsUnderage: " + Social.localUser.underage;
					print (outText);
				}
				else
				{
					print ("Authenticate failed! ");
				}
			};
		}
		
		if (!isAmazon)
		{
			Social.localUser.Authenticate(authAction);
		}
	}


	public void Share()
	{
		// A missing BestScore key reads as 0.
		int bestscore = PlayerPrefs.GetInt("BestScore");
		string android = "";
		if (!isAmazon)
		{
			android = "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME;
		}
		else
		{
			android = "http://www.amazon.com/gp/mas/dl/android?p=" +  PACKAGE_NAME;
		}
		// With APP_NAME "Foo" and a best score of 12, the message contains "My total levels is 12"
		// and ends with the store link.
		string shareMsg = "Playing " + APP_NAME + ". It is so difficult. My total levels is " + bestscore + ". Can you beat my score? Get " + APP_NAME + " here " + android;

		this.nativeShare.ShareOnePhotoWithText(shareMsg,APP_NAME + ".png");
	}

    public void Share(string score)
    {
        string android = "";
        if (!isAmazon)
        {
            android = "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME;
        }
        else
        {
            android = "http://www.amazon.com/gp/mas/dl/android?p=" + PACKAGE_NAME;
        }
        // score is inserted as given and followed by "%", so a caller passing "85" produces
        // "beaten 85% player".
        string shareMsg = "Playing " + APP_NAME + ". It is so difficult. I have beaten " + score + "% player . Can you follow my rank? Get " + APP_NAME + " here " + android;

        this.nativeShare.ShareScreenshotWithText(shareMsg,APP_NAME + ".png");
    }

	void Start()
    {
        this.nativeShare = FindObjectOfType<NativeShare>();
		// Builds a default configuration. InitializeInstance must run before Activate, which makes
		// PlayGamesPlatform the active Social platform. This runs even when isAmazon is true.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
		.Build();
		PlayGamesPlatform.InitializeInstance(config);
		
		PlayGamesPlatform.DebugLogEnabled = false;
		
		PlayGamesPlatform.Activate();
    }
	
	void Update()
	{
        // The Android back button arrives as Escape, so pressing back quits the app.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}
}
