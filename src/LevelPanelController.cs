/*
 * Builds the level-select grid for the current chapter and handles paging and navigation. Each
 * time the panel is enabled, InitLevelPanel clears the old LevelBtn objects and creates one button
 * per level from designLevel. It splits the buttons across two pages and styles each one as
 * locked, current or completed from s_aLastLevel and s_aLevelStars. The two pages slide between
 * three anchor points, and GameManager.bPage1 records which page is current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;


public class LevelPanelController : MonoBehaviour
{
    public GameObject obj_Page1;        //1-20
    public GameObject obj_Page2;        //21-40
    public Text txt_currChapter;
    /// <summary>
    /// Indexed with a % 20, so this needs 20 slots once a chapter has 20 or more levels.
    /// </summary>
    public GameObject[] obj_LevelBtnPos;
    public Button btn_LevelBtn;

    public Button btn_NextBtn;

    /// <summary>
    /// The current page sits at Point1. Page 1 moves to Point0 while page 2 is current, and page 2
    /// waits at Point2 while page 1 is current.
    /// </summary>
    public GameObject obj_Point0;
    public GameObject obj_Point1;
    public GameObject obj_Point2;


    void Start()
    {
    }

    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();

        InitLevelPanel();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The level is stored before the fade, so it is already in GameManager when ShowGame runs 0.3
    /// s later.
    /// </summary>
    public void GotoGame(int iLevel)
    {
        GameManager.Instance.currentLevel = iLevel;
        StartCoroutine(StartGotoGame(iLevel));
    }

    IEnumerator StartGotoGame(int iLevel)
    {
        TSUIController.Instance.FadeCamera();
        yield return new WaitForSeconds(0.3f);
        TSUIController.Instance.ShowGame(GameManager.Instance.currentChapter, iLevel);
        yield return 1;
    }

    public void InitLevelPanel()
    {
        // Old buttons are destroyed first so that repeated enables do not stack duplicates.
        GameObject[] oldLevelBtn = GameObject.FindGameObjectsWithTag("LevelBtn");

        for (int b = 0; b < oldLevelBtn.Length; b++)
        {
            Destroy(oldLevelBtn[b]);
        }

        // Levels 1 to iCurrLevel are playable; every later level is locked.
        int iCurrLevel = GameManager.Instance.s_aLastLevel[GameManager.Instance.currentChapter];

        int iMaxVal = GameManager.Instance.designLevel[GameManager.Instance.currentChapter];
        for (int a = 0; a < iMaxVal; a++)
        {
            Button tempBtn = Instantiate(btn_LevelBtn);
            tempBtn.transform.localPosition = Vector3.zero;
            
            
            // The first half of the levels goes on page 1 and the rest on page 2. With 40 levels
            // that is indices 0-19 and 20-39; with 25 levels it is 12 and 13.
            if (a < iMaxVal/2)
            {
                tempBtn.transform.parent = obj_Page1.transform;
            }
            else
            {
                tempBtn.transform.parent = obj_Page2.transform;
            }

            // Both pages reuse the same slots, so index 25 lands in slot 5 of page 2. The position
            // is set after parenting, so it counts as relative to the page.
            tempBtn.transform.localPosition = obj_LevelBtnPos[a % 20].transform.localPosition;

            tempBtn.transform.localScale = Vector3.one;

            tempBtn.GetComponent<LevelBtnController>().txt_Level.text = (a + 1).ToString();

            // A locked button loses its number text and its Button component is disabled. No click
            // listener is attached to it.
            if(a + 1> iCurrLevel)
            {
                tempBtn.GetComponent<LevelBtnController>().img_LevelBg.sprite = Resources.Load<Sprite>("theme/common/s_level_lockbtn");
                tempBtn.GetComponent<LevelBtnController>().img_LightBg.gameObject.SetActive(false);
                tempBtn.GetComponent<LevelBtnController>().txt_Level.text = string.Empty;
                tempBtn.GetComponent<Button>().enabled = false;
            }
            else
            {
                // Earlier levels are styled by their stored value: 2 gets the lit background and 1
                // gets the current-level sprite. Any other value keeps the prefab's look.
                if(a+1 < iCurrLevel)
                {
                    if (GameManager.Instance.s_aLevelStars[GameManager.Instance.currentChapter][a] == 2)
                    {
                        tempBtn.GetComponent<LevelBtnController>().img_LevelBg.sprite = Resources.Load<Sprite>("theme/common/s_levelbtnbg");
                        tempBtn.GetComponent<LevelBtnController>().img_LightBg.gameObject.SetActive(true);
                    }
                    else if (GameManager.Instance.s_aLevelStars[GameManager.Instance.currentChapter][a] == 1)
                    {
                        tempBtn.GetComponent<LevelBtnController>().img_LevelBg.sprite = Resources.Load<Sprite>("theme/common/s_level_currbtn");
                        tempBtn.GetComponent<LevelBtnController>().img_LightBg.gameObject.SetActive(false);
                    }
                }
                if(a + 1 == iCurrLevel)
                {
                    // The furthest unlocked level shows as completed only when it is the chapter's
                    // last level; otherwise it is marked as current.
                    if(iCurrLevel == GameManager.Instance.designLevel[GameManager.Instance.currentChapter])
                    {
                        tempBtn.GetComponent<LevelBtnController>().img_LevelBg.sprite = Resources.Load<Sprite>("theme/common/s_levelbtnbg");
                        tempBtn.GetComponent<LevelBtnController>().img_LightBg.gameObject.SetActive(true);
                    }
                    else
                    {
                        tempBtn.GetComponent<LevelBtnController>().img_LevelBg.sprite = Resources.Load<Sprite>("theme/common/s_level_currbtn");
                        tempBtn.GetComponent<LevelBtnController>().img_LightBg.gameObject.SetActive(false);
                    }
                }

                // The handler reads the level back from the button's own label, which unlocked
                // buttons keep, and turns it into a zero-based index: label 7 opens level 6.
                tempBtn.onClick.AddListener(() =>
                {
                    TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
                    GotoGame(int.Parse(tempBtn.GetComponent<LevelBtnController>().txt_Level.text) - 1);
                });
            }
        }

        txt_currChapter.text = (GameManager.Instance.currentChapter + 1).ToString();

        // Opens on the page holding the furthest unlocked level. With 40 levels, a value of 20 or
        // less starts on page 1 and 21 or more starts on page 2.
        if (iCurrLevel <= iMaxVal/2)
        {
            GameManager.Instance.bPage1 = true;
        }
        else
        {
            GameManager.Instance.bPage1 = false;
        }

        if (GameManager.Instance.bPage1)
        {
            btn_NextBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("theme/common/s_level_nextbtn");
            obj_Page1.transform.localPosition = obj_Point1.transform.localPosition;
            obj_Page2.transform.localPosition = obj_Point2.transform.localPosition;
        }
        else
        {
            btn_NextBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("theme/common/s_level_prebtn");
            obj_Page1.transform.localPosition = obj_Point0.transform.localPosition;
            obj_Page2.transform.localPosition = obj_Point1.transform.localPosition;
        }

    }

    /// <summary>
    /// Slides both pages by one anchor in 0.2 s. Only the second tween reports completion, and it
    /// passes the direction string on.
    /// </summary>
    public void MoveNextPage()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GOBACK);

        if (GameManager.Instance.bPage1)
        {
            iTween.MoveTo(obj_Page1, iTween.Hash("easeType", iTween.EaseType.linear
                , "isLocal", true
                , "position", obj_Point0.transform.localPosition
                , "time", 0.2f
            ));
            iTween.MoveTo(obj_Page2, iTween.Hash("easeType", iTween.EaseType.linear
                , "isLocal", true
                , "position", obj_Point1.transform.localPosition
                , "oncomplete", "MoveNextPageAnimationEnd"
                , "oncompletetarget", gameObject
                , "oncompleteparams", "1to2"
                , "time", 0.2f
            ));
        }
        else
        {
            iTween.MoveTo(obj_Page2, iTween.Hash("easeType", iTween.EaseType.linear
                , "isLocal", true
                , "position", obj_Point2.transform.localPosition
                , "time", 0.2f
            ));
            iTween.MoveTo(obj_Page1, iTween.Hash("easeType", iTween.EaseType.linear
                , "isLocal", true
                , "position", obj_Point1.transform.localPosition
                , "oncomplete", "MoveNextPageAnimationEnd"
                , "oncompletetarget", gameObject
                , "oncompleteparams", "2to1"
                , "time", 0.2f
                ));
        }
    }

    /// <summary>
    /// bPage1 changes only here, after the slide ends, so a click during the 0.2 s tween still
    /// reads the old page.
    /// </summary>
    void MoveNextPageAnimationEnd(string f)
    {
        if(f == "1to2")
        {
            GameManager.Instance.bPage1 = false;
            btn_NextBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("theme/common/s_level_prebtn");
        }
        else if(f == "2to1")
        {
            GameManager.Instance.bPage1 = true;
            btn_NextBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("theme/common/s_level_nextbtn");
        }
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

}
