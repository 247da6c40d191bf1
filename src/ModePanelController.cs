/*
 * Runs the chapter-select menu. On enable it reapplies the theme and shows each chapter's progress
 * from GameManager.s_aLastLevel as a count out of 40 and a fill bar. Choosing a chapter opens its
 * level list only when that chapter's unlocked count is above zero. Otherwise it shows an unlock
 * message, or for chapter 6, depending on a platform flag, a confirm dialog. Navigation fades the
 * camera and waits 0.5 s before the panels switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;


public class ModePanelController : MonoBehaviour
{
    public Text[] txt_ChapterPrg;
    public Image[] img_ChapterPrg;
    public Image[] img_ChapterLocker;
    public Text txt_DebugText;

    public static ModePanelController s_instance;
    public static ModePanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<ModePanelController>();
            }

            return s_instance;
        }
    }

    void Start()
    {

    }

    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();
        RefreshChapterData();
    }

    // Update is called once per frame
    void Update()
    {
        // Writes the watched-video count to the debug label every frame.
        txt_DebugText.text = GameManager.Instance.WatchedVideoCount.ToString();
    }

    public void GotoLevel(int iChapter)
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);


        // A chapter counts as open when its unlocked count is above zero, and currentChapter is
        // set only in that case.
        if(GameManager.Instance.s_aLastLevel[iChapter] > 0)
        {
            GameManager.Instance.currentChapter = iChapter;

            StartCoroutine(StartGotoLevel(iChapter));
        }
        else
        {
            // Locked chapters get a message built from GameManager thresholds. Chapters 3 to 6 all
            // quote needStar3, chapters 5 and 6 add the remaining ads (needAdsCnt minus
            // WatchedVideoCount), and chapter 0 shows nothing.
            if(iChapter == 1)
            {
                TSUIController.Instance.ShowTip("Need Complete " + GameManager.Instance.needStar1 + " Levels in Chapter 1 to Unlock this Chapter!");
            }
            else if(iChapter == 2)
            {
                TSUIController.Instance.ShowTip("Need Complete " + GameManager.Instance.needStar2 + " Levels in Chapter 2 to Unlock this Chapter!");
            }
            else if(iChapter == 3)
            {
                TSUIController.Instance.ShowTip("Need Complete " + GameManager.Instance.needStar3 + " Levels in Chapter 3 to Unlock this Chapter!");
            }
            else if(iChapter == 4)
            {
                TSUIController.Instance.ShowTip("Need Complete " + GameManager.Instance.needStar3 + " Levels in Chapter 4 to Unlock this Chapter!");
            }
            else if(iChapter == 5)
            {
                TSUIController.Instance.ShowTip("Need Complete " + GameManager.Instance.needStar3 + " Levels in Chapter 5 or Watch " + (GameManager.Instance.needAdsCnt1 - GameManager.Instance.WatchedVideoCount) + " more Ads to Unlock this Chapter!");
            }
            else if(iChapter == 6)
            {
                if (NorvaZoUtils.Instance.isAmazon == false)
                {
                    TSUIController.Instance.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_FOLLOWFB);
                }
                else //amazon using ads count to unlock chapter
                {
                    TSUIController.Instance.ShowTip("Need Complete " + GameManager.Instance.needStar3 + " Levels in Chapter 6 or Watch " + (GameManager.Instance.needAdsCnt2 - GameManager.Instance.WatchedVideoCount) + " more Ads to Unlock this Chapter!");
                }
            }
        }
    }

    IEnumerator StartGotoLevel(int iChapter)
    {
        TSUIController.Instance.FadeCamera();
        yield return new WaitForSeconds(0.5f);
        TSUIController.Instance.ShowLevelSelect(iChapter);
        yield return 1;
    }
    
    public void GetHintBtenClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        ADSController.Instance.ShowVideoAds(ADSController.CLICK_2_HINTS);
    }

    public void RefreshChapterData()
    {
        // Works on a copy, so capping for display leaves the stored progress as it is. A stored 45
        // shows as 40/40 with a full bar, and 10 shows as 10/40 with 0.25.
        int[] progress = (int[])GameManager.Instance.s_aLastLevel.Clone();

        // The text and image arrays need an entry for every chapter in s_aLastLevel.
        for (int a = 0; a < progress.Length; a++)
        {
            if (progress[a] > 40)
            {
                progress[a] = 40;
            }
            txt_ChapterPrg[a].text = progress[a] + "/" + 40;
            img_ChapterPrg[a].fillAmount = progress[a] / 40.0f;
        }
    }
    
    public void GotoStart()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);

        StartCoroutine(StartGotoStart());
    }

    IEnumerator StartGotoStart()
    {
        TSUIController.Instance.FadeCamera();
        yield return new WaitForSeconds(0.5f);
        TSUIController.Instance.ShowMain();
    }
}
