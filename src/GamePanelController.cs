/*
 * Runs the in-game HUD and the end-of-level effects. It shows the chapter, level and hint count
 * from GameManager, plays the win and lose animations, and handles restart, hint and skip
 * requests. A win runs as a coroutine that scales each question piece in turn, then turns off
 * their colliders, reports the score and opens the win panel. Restart and skip both go through
 * StartReload. A hint is shown by cloning a question piece onto an answer slot found by tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class GamePanelController : MonoBehaviour
{
    public Button btn_Exitgame;
    public Button btn_Restart;
    public Button btn_UseHint;
    public Button btn_SkipLevel;
    public Text txt_HintCount;
    public Text txt_currLevel;
    public Text txt_currChapter;
    public Image img_ConverImg;

    public static GamePanelController s_instance;
    /// <summary>
    /// Returns the cached field, and searches the scene with FindObjectOfType only while that field
    /// is null.
    /// </summary>
    public static GamePanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<GamePanelController>();
            }

            return s_instance;
        }
    }
    void Start()
    {
    }

    /// <summary>
    /// Both indices are zero-based, so each is shifted by one and padded to two digits: chapter 0
    /// shows as 01 and level 9 as 10. Re-enabling the hint button here allows a new hint after each
    /// level change.
    /// </summary>
    public void RefreshLevelDisplay()
    {
        txt_currChapter.text = string.Format("{0:D2}", GameManager.Instance.currentChapter + 1);
        txt_currLevel.text = string.Format("{0:D2}", GameManager.Instance.currentLevel+1);
        btn_UseHint.interactable = true;
    }
    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();
        RefreshHintText();
        RefreshLevelDisplay();
        btn_UseHint.interactable = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DoWinAction()
    {
        EnableConverImg();
        StartCoroutine(StartDoWinAction());
    }

    public void EnableConverImg()
    {
        img_ConverImg.gameObject.SetActive(true);
    }

    public void DisableConverImg()
    {
        img_ConverImg.gameObject.SetActive(false);
    }

    IEnumerator StartDoWinAction()
    {
        // count is 1 when a DeadSquare exists. It shifts the loop so that index 0 animates that
        // square and the later indices map to ques[a - count].
        int count = 0;
        GameObject deadQues = GameObject.FindGameObjectWithTag("DeadSquare");
        if (deadQues)
        {
            count = 1;
        }

        GameObject[] ques = GameObject.FindGameObjectsWithTag("Question");

        for (int a = 0; a < ques.Length + count; a++)
        {
            if(count == 1 && a == 0)
            {
                iTween.ScaleTo(deadQues, iTween.Hash("easeType", iTween.EaseType.linear
                    , "isLocal", true
                    , "scale", new Vector3(1.25f, 1.25f, 1.0f)
                    , "time", 0.2f
                    ));
            }
            else
            {
                // Each question starts 0.2 s after the one before it. With a dead square and 4
                // questions the delays run from 0.2 to 0.8 s; without one they run from 0 to 0.6
                // s.
                iTween.ScaleTo(ques[a - count], iTween.Hash("easeType", iTween.EaseType.linear
                    , "isLocal", true
                    , "scale", new Vector3(1.25f, 1.25f, 1.0f)
                    , "delay", a * 0.2f
                    , "time", 0.2f
                ));
            }

        }
        // Waits one 0.2 s step per question plus one more. With 4 questions that is 1.0 s, which
        // covers the last scale in both cases above.
        yield return new WaitForSeconds((ques.Length+1) * 0.2f);

        // Colliders go off before the score is reported, so no piece can be clicked once the win
        // panel opens.
        DisableAllQuesClick();
        GameManager.Instance.ReportScore();
        TSUIController.Instance.ShowWin();
        DisableConverImg();
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GAME_WIN);

    }

    /// <summary>
    /// Changes no progress and no colliders. It only plays the sound, shakes each question piece
    /// for 0.4 s and vibrates the device.
    /// </summary>
    public void DoLoseAction()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GAME_OVER);

        GameObject[] ques = GameObject.FindGameObjectsWithTag("Question");

        for (int b = 0; b < ques.Length; b++)
        {
            iTween.ShakePosition(ques[b], new Vector3(5.5f, 5.5f, 1.0f), 0.4f);
        }

        Handheld.Vibrate();
    }

    /// <summary>
    /// StartReload rebuilds the level only after a 0.5 s wait, so RefreshLevelDisplay below runs at
    /// once with the values already in GameManager.
    /// </summary>
    public void Reload()
    {
        btn_UseHint.interactable = true;

        StartCoroutine(StartReload());
        RefreshLevelDisplay();
    }

    public void RefreshHintText()
    {
        txt_HintCount.text = GameManager.Instance.HintCount.ToString();
    }

    public void SkipLevel()
    {
        int currLevelCount = GameManager.Instance.designLevel[GameManager.Instance.currentChapter];
        int currLevel = GameManager.Instance.currentLevel;
        int currChapter = GameManager.Instance.currentChapter;

        // Refuses on the chapter's last level: with 40 levels, currLevel 39 gives 41 > 40.
        if (currLevel + 2 > currLevelCount)
        {
            TSUIController.Instance.ShowTip("Already the last Level!");
            return;
        }
        
        // Compares against the chapter's unlocked count, which is 1-based. With a count of 10,
        // currLevel 5 gives 6 < 10, so the skip is refused.
        if (currLevel + 1 < GameManager.Instance.s_aLastLevel[currChapter])
        {
            TSUIController.Instance.ShowTip("This level already skiped!");

            return;
        }

        // Passing both checks only requests a video ad with the SKIP_LEVEL code; this method
        // changes no progress itself.
        ADSController.Instance.ShowVideoAds(ADSController.SKIP_LEVEL);
        
    }

    public void DoSkipLevel()
    {
        int currLevel = GameManager.Instance.currentLevel;
        int currChapter = GameManager.Instance.currentChapter;

        GameManager.Instance.s_aLevelStars[currChapter][currLevel] = 1;
        GameManager.Instance.s_aLastLevel[currChapter] ++;
        GameManager.Instance.RefreshPrefData();
        // The new current level is the raised count minus one. With a count of 10 and currLevel 9,
        // the count becomes 11 and currentLevel becomes 10.
        GameManager.Instance.currentLevel = GameManager.Instance.s_aLastLevel[currChapter] - 1;

        StartCoroutine(StartReload());

    }

    public void CheckGetOrUseHint()
    {
        if (GameManager.Instance.HintCount > 0)
        {
            TSUIController.Instance.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_USEHINT);
        }
        else
        {
            TSUIController.Instance.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_GETHINT);
        }
    }

    public void DoHintAction()
    {
        if(GameManager.Instance.HintCount > 0)
        {
            // find enmpty or wrong pos to display

            int index = 0;
            int correctIndex = -1;
            GameObject[] answers = GameObject.FindGameObjectsWithTag("Answer");
            GameObject[] ques = GameObject.FindGameObjectsWithTag("Question");
            GameObject gLevel = GameObject.FindGameObjectWithTag("Level");
            LevelProperty lp = gLevel.GetComponent<LevelProperty>();

            GameObject gAns = new GameObject();

            // The first pass takes the first answer slot whose isUse is false, and its
            // correctIndex names the question piece that belongs there.
            for (int a = 0; a < answers.Length; a++)
            {
                AnswerProperty ap = answers[a].GetComponent<AnswerProperty>();
                
                if (!ap.isUse)
                {
                    index++;
                    correctIndex = ap.correctIndex;
                    Destroy(gAns);
                    gAns = answers[a];
                    break;
                }
            }

            // If every slot is filled, index is still 0. The second pass then takes the first slot
            // holding a wrong piece, where squareIndex differs from correctIndex.
            if(index == 0)
            {
                for(int d = 0; d < answers.Length; d++)
                {
                    AnswerProperty ap = answers[d].GetComponent<AnswerProperty>();

                    if (ap.squareIndex != ap.correctIndex)
                    {
                        index++;
                        correctIndex = ap.correctIndex;
                        Destroy(gAns);
                        gAns = answers[d];
                        break;
                    }
                }
            }

            GameObject hintQuestion = new GameObject();

            for(int b = 0; b < ques.Length; b++)
            {
                if(ques[b].GetComponent<QuestionProperty>().iIndex == correctIndex)
                {
                    Destroy(hintQuestion);
                    // The hint is a copy, so the original piece stays in place. The empty
                    // placeholder made above is destroyed first.
                    hintQuestion = Instantiate(ques[b]);
                    break;
                }
            }

            // The copy is parented next to the answer slot and placed at its local position. Its
            // tag is changed so that later lookups by the Question tag, such as the win, lose and
            // click toggles, skip it.
            hintQuestion.transform.parent = gAns.transform.parent;
            hintQuestion.transform.localPosition = gAns.transform.localPosition;
            hintQuestion.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
            hintQuestion.tag = "HintQuestion";
            hintQuestion.name = "HintQuestion";
            hintQuestion.AddComponent<Fading>();
            Fading ff = hintQuestion.GetComponent<Fading>();
            ff.bChildren = true;
            ff.dis = 1.0f;
            ff.speed = 2.0f;

            GameManager.Instance.SubHintCount(1);
            // Stays disabled until RefreshLevelDisplay, OnEnable or Reload turns it back on, which
            // limits each level load to one hint.
            btn_UseHint.interactable = false;
        }
        else
        {
            TSUIController.Instance.ShowTip("Hint Count not enough!");            
        }
        
    }

    /// <summary>
    /// Shared by Reload and DoSkipLevel. It fades the camera, waits 0.5 s, then builds the level
    /// from GameManager's current chapter and level, so both must be set before it starts.
    /// </summary>
    IEnumerator StartReload()
    {
        TSUIController.Instance.FadeCamera();
        yield return new WaitForSeconds(0.5f);
        GameManager.Instance.InstantiateNewLevel(GameManager.Instance.currentChapter, GameManager.Instance.currentLevel);
    }

    public void EnableAllQuesClick()
    {
        GameObject[] ques = GameObject.FindGameObjectsWithTag("Question");
        for(int a = 0; a < ques.Length; a++)
        {
            // Questions without a BoxCollider2D are skipped.
            if (ques[a].GetComponent<BoxCollider2D>())
                ques[a].GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    public void DisableAllQuesClick()
    {
        GameObject[] ques = GameObject.FindGameObjectsWithTag("Question");
        for (int a = 0; a < ques.Length; a++)
        {
            if (ques[a].GetComponent<BoxCollider2D>())
                ques[a].GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
