/*
 * Drives the start screen. On Start it runs a timed iTween intro and plays the soundtrack, and on
 * each enable it refreshes the theme and applies the stored mute setting. When the start button's
 * fade finishes, iTween calls StartBtnFadeOutEnd, which reveals the backgrounds, turns on the idle
 * animations and begins social login and promo fetching. Button handlers play a click and hand off
 * to other singletons. Theme and mute choices persist in PlayerPrefs under "ThemeType" and
 * "IsMute", which UpdateSoundBtnStatus reads to choose icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SunCubeStudio.Localization;

public class StartPanelController : MonoBehaviour
{
    public GUIAnim m_StartBtn;
    public Button btn_StartBtn;
    public Button btn_LogoBtn;
    public Button btn_1Btn;
    public Button btn_2Btn;
    public Button btn_3Btn;
    public Button btn_4Btn;
    public GameObject btn_PlayGroupBtn;
    public Image img_FG;
    public GameObject obj_LogoPoint;
    public Button soundToggleBtn;
    public Image img_SoundToggleBtn;
    public GUIAnim m_StartBtnGroup;
    public GUIAnim m_LogoBtn;
    public GUIAnim m_FG;
    public Image img_Bg1;
    public Image img_Bg2;
    public Image img_Bg3;
    public Image img_Bg4;
    public Color color1;
    public Color color2;
    /// <summary>
    /// Counts leaderboard button presses for this component's lifetime; its parity decides which
    /// screen ShowLeaderBoard opens.
    /// </summary>
    private int leaderBoardShowTimes;
    // Use this for initialization
    void Awake()
    {
        // Automatic GUIAnim playback is switched off only when this component is enabled, so the
        // intro is driven by the iTween calls in PlayStartAni instead.
        if (enabled)
        {
            GUIAnimSystem.Instance.m_AutoAnimation = false;
        }
    }
    void Start()
    {
        PlayStartAni();
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.SOUND_TRACK);
    }

    /// <summary>
    /// Runs on every activation, not only the first, so the theme and mute icon pick up changes
    /// made while the panel was hidden.
    /// </summary>
    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();
        UpdateSoundBtnStatus();
    }

    /// <summary>
    /// Invoked by iTween through the oncomplete hook set in PlayStartAni once the start button
    /// reaches full alpha, so login and promo fetching begin after the intro rather than during it.
    /// </summary>
    public void StartBtnFadeOutEnd()
    {
        img_Bg1.gameObject.SetActive(true);
        img_Bg2.gameObject.SetActive(true);
        m_StartBtnGroup.GetComponent<Animation>().enabled = true;
        m_LogoBtn.GetComponent<FloatUpDown>().enabled = true;
        NorvaZoUtils.Instance.SocialLogin();
        NorvaZoUtils.Instance.FetchPromo();
    }

    void PlayStartAni()
    {
        // With the default 0.5 s step, the logo moves at 0.5 s, the foreground fades in at 1.5 s,
        // the start button and play group at 2.0 s, and the four numbered buttons at 3.0 s, each
        // over 1 s.
        float aniTime = 1.0f;
        float delay = 0.5f;
        // A foreground scaled to zero is treated as absent. Its fade is skipped and the step
        // shrinks to 0.3 s, which moves the start button to 1.2 s and the numbered buttons to 1.8
        // s.
        if (img_FG.transform.localScale != Vector3.zero)
        {
            // Alpha is forced to 0 first so the fade always starts from invisible, whatever color
            // the image had.
            img_FG.color = new Color(1, 1, 1, 0);
            iTween.FadeTo(img_FG.gameObject, iTween.Hash("alpha", 1f, "time", aniTime, "delay", delay * 3));
        }
        else
        {
            delay = 0.3f;
        }
        iTween.MoveTo(btn_LogoBtn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeOutBack, "isLocal", true,
            "position", obj_LogoPoint.transform.localPosition, "time", aniTime, "delay", delay));
        // iTween finds StartBtnFadeOutEnd by name on this GameObject, so renaming that method
        // stops the callback.
        iTween.FadeTo(btn_StartBtn.gameObject, iTween.Hash("easeType", iTween.EaseType.linear, "alpha", 1f, "time", aniTime, "delay", delay * 4,
            "oncomplete", "StartBtnFadeOutEnd", "oncompletetarget", gameObject));
        iTween.FadeTo(btn_PlayGroupBtn, iTween.Hash("alpha", 1f, "time", aniTime, "delay", delay * 4));
        iTween.FadeTo(btn_1Btn.gameObject, iTween.Hash("alpha", 1f, "time", aniTime, "delay", delay * 6));
        iTween.FadeTo(btn_2Btn.gameObject, iTween.Hash("alpha", 1f, "time", aniTime, "delay", delay * 6));
        iTween.FadeTo(btn_3Btn.gameObject, iTween.Hash("alpha", 1f, "time", aniTime, "delay", delay * 6));
        iTween.FadeTo(btn_4Btn.gameObject, iTween.Hash("alpha", 1f, "time", aniTime, "delay", delay * 6));
    }

    public void ToggleButton_1()
    {
        ADSController.Instance.ShowInterstitialAD(1);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Talk()
    {
    }

    public void ShowSharePanel()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        TSUIController.Instance.ShowShare();
    }

    public void ChangeTheme()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        // Themes cycle from 1 through 10; incrementing from 10 gives 11, which wraps back to 1.
        GameManager.THEME_TYPE++;
        if (GameManager.THEME_TYPE > 10)
        {
            GameManager.THEME_TYPE = 1;
        }
        // Saved at once because UpdateSoundBtnStatus reads the pref rather than GameManager when
        // it picks icons for the theme.
        PlayerPrefs.SetInt("ThemeType", GameManager.THEME_TYPE);
        UpdateThemeBtnStatus();
        StartCoroutine(StartUpdateThemeDisplay());
    }

    /// <summary>
    /// Redraws the theme 0.5 s after the camera fade begins; StartGotoMode uses the same timing
    /// before it changes screens.
    /// </summary>
    IEnumerator StartUpdateThemeDisplay()
    {
        TSUIController.Instance.FadeCamera();
        yield return new WaitForSeconds(0.5f);
        TSUIController.Instance.UpdateThemeDisplay();
    }
    void UpdateThemeBtnStatus()
    {
    }

    public void GotoMode()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        StartCoroutine(StartGotoMode());
    }

    IEnumerator StartGotoMode()
    {
        TSUIController.Instance.FadeCamera();
        yield return new WaitForSeconds(0.5f);
        TSUIController.Instance.ShowMenuMode();
    }
    /// <summary>
    /// Themes 9 and 10 load icons from their own folder, for example theme/t9/icon_sound_on. Every
    /// other value, including a missing pref (default 1), uses theme/common/. Any nonzero
    /// muteStatus shows the off icon.
    /// </summary>
    public void UpdateSoundBtnStatus(Image btnImg, int muteStatus)
    {
        string iconPath = "theme/common/";
        int themeType = PlayerPrefs.GetInt("ThemeType", 1);
        if (themeType == 9 || themeType == 10)
        {
            iconPath = "theme/t" + themeType + "/";
        }
        if (muteStatus == 0)
        {
            btnImg.sprite = Resources.Load<Sprite>(iconPath + "icon_sound_on");
        }
        else
        {
            btnImg.sprite = Resources.Load<Sprite>(iconPath + "icon_sound_off");
        }
    }
    /// <summary>
    /// Applies the saved mute flag to both audio sources, then syncs this panel's own icon, so a
    /// stored mute takes effect whenever the panel is enabled.
    /// </summary>
    public void UpdateSoundBtnStatus()
    {
        int muteStatus = PlayerPrefs.GetInt("IsMute", 0);
        if (muteStatus == 0)
        {
            TSSoundController.Instance.MuteAllSound(false);
        }
        else
        {
            TSSoundController.Instance.MuteAllSound(true);
        }
        UpdateSoundBtnStatus(img_SoundToggleBtn, muteStatus);
    }
    /// <summary>
    /// Flips the saved flag and the audio mute together. The click sound plays only on unmuting,
    /// since the sources are already silent after muting.
    /// </summary>
    public void SoundToggleClick(Image btnImg)
    {
        int muteStatus = PlayerPrefs.GetInt("IsMute", 0);
        if (muteStatus == 0)
        {
            PlayerPrefs.SetInt("IsMute", 1);
            TSSoundController.Instance.MuteAllSound(true);
        }
        else
        {
            PlayerPrefs.SetInt("IsMute", 0);
            TSSoundController.Instance.MuteAllSound(false);
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        }

        // Re-reads the pref instead of reusing muteStatus, so the icon shows the value just
        // written.
        UpdateSoundBtnStatus(btnImg, PlayerPrefs.GetInt("IsMute", 0));
    }

    public void ShowLeaderBoard()
    {
        leaderBoardShowTimes++;
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        // The first press (count 1) opens the leaderboard, the second (count 2) opens
        // achievements, and later presses keep alternating.
        if (leaderBoardShowTimes % 2 == 0)
        {
            NorvaZoUtils.Instance.ShowAchievement();
        }
        else
        {
            NorvaZoUtils.Instance.ShowLeaderBoard();
        }
    }
    public void ShowRate()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        NorvaZoUtils.Instance.Rate();
    }

    public void ShowShare()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        NorvaZoUtils.Instance.Share();
    }
}
