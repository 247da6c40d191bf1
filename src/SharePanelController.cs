using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SharePanelController : MonoBehaviour {

    public GameObject obj_chapterGroup;
    public GameObject obj_levelGroup;
    public GameObject obj_imgGroup;
    public GameObject obj_beatGroup;
    public GUIAnim m_xfbg;
    public GUIAnim m_chapterGroup;
    public GUIAnim m_levelGroup;
    public GUIAnim m_beatGroup;
    public GUIAnim m_backBtn;
    public GUIAnim m_captureImg;

    public GUIAnim m_imgIcon;
    public GUIAnim m_imgLogo;
    public GUIAnim m_txtBeat;

    public GUIAnim m_logoShadow;
    public GUIAnim m_iconShadow;
    public GUIAnim m_xfbgShadow;

    public Image img_bg;

    public Text txt_Chapter;
    public Text txt_Level;
    public Text txt_Beat;

    int openChapters;
    int clearLevels;
    double beatPlayers;
    int totalLevels;

    void Start()
    {
    }

    void OnEnable()
    {
        InitUIText();
        PlayAniIn();
    }
    
    void OnDisable()
    {
        PlayAniOut();
    }

    private void InitUIText()
    {
        beatPlayers = 0;
        openChapters = 0;
        clearLevels = 0;
        totalLevels = 0;
        string imgName = img_bg.sprite.name;
        img_bg.sprite = Resources.Load<Sprite>("theme/t"+GameManager.THEME_TYPE+ "/"+imgName);

        for (int i = 0; i < GameManager.Instance.s_aLastLevel.Length; i++)
        {
            if (GameManager.Instance.s_aLastLevel[i] != 0)
            {
                openChapters++;
            }
        }
        for (int i = 0; i < GameManager.Instance.designLevel.Length; i++)
        {
            for (int j = 0; j < GameManager.Instance.s_aLevelStars[i].Length; j++)
            {
                if (GameManager.Instance.s_aLevelStars[i][j] == 2)
                {
                    clearLevels++;
                }
            }
        }
        for (int i = 0; i < GameManager.Instance.designLevel.Length; i++)
        {
            totalLevels += GameManager.Instance.designLevel[i];
        }
        beatPlayers = Math.Round(clearLevels * 100.0 / totalLevels, 1);

        if (beatPlayers == 0 || beatPlayers == 100)
        {
            if (beatPlayers == 0)
            {
                beatPlayers = 0.1;
            } else if (beatPlayers == 100)
            {
                beatPlayers = 99.9;
            }
        }

        txt_Chapter.text = openChapters.ToString();
        txt_Level.text = clearLevels.ToString();

        txt_Beat.text = beatPlayers.ToString() + "%";
    }

    void Update()
    {
    }

    void PlayCaptureSound()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CAPTURE);
    }

    public void ShowChapter()
    {
    }

    public void ShowLevel()
    {
    }
    public void ShowBeat()
    {
    }
    public void ShowBg()
    {
    }

    public void HideShare()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        StartCoroutine(StartHideShare());
    }

    IEnumerator StartHideShare()
    {
        TSUIController.Instance.FadeCamera();
        yield return new WaitForSeconds(0.5f);
        TSUIController.Instance.HideShare();
    }

    void PlayAniIn()
    {
        m_xfbg.MoveIn();
        m_chapterGroup.MoveIn();
        m_levelGroup.MoveIn();
        m_imgIcon.MoveIn();
        m_imgLogo.MoveIn();
        m_beatGroup.MoveIn();
        m_txtBeat.MoveIn();
        m_backBtn.MoveIn();
        m_captureImg.MoveIn();
        CancelInvoke("PlayCaptureSound");
        Invoke("PlayCaptureSound", 3.8f);

        m_xfbgShadow.MoveIn();
        m_logoShadow.MoveIn();
        m_iconShadow.MoveIn();
    }

    void PlayAniOut()
    {
        m_xfbg.MoveOut();
        m_chapterGroup.MoveOut();
        m_levelGroup.MoveOut();
        m_imgIcon.MoveOut();
        m_imgLogo.MoveOut();
        m_beatGroup.MoveOut();
        m_txtBeat.MoveOut();
        m_backBtn.MoveOut();
        m_captureImg.transform.localPosition = Vector3.zero;

        m_xfbgShadow.MoveOut();
        m_logoShadow.MoveOut();
        m_iconShadow.MoveOut();
    }


    public void CaptureImgMoveOut()
    {
        m_captureImg.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }

    public void CaptureScreenShot()
    {
#if UNITY_EDITOR
        NorvaZoUtils.Instance.Share(String.Format("{0:N1}", beatPlayers));
#elif UNITY_ANDROID
        NorvaZoUtils.Instance.Share(String.Format("{0:N1}", beatPlayers));
#elif UNITY_IPHONE
        NorvaZoUtils.Instance.Share(beatPlayers.ToString());
#endif
    }
}
