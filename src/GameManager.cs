/*
 * Runs a puzzle game with seven chapters of levels as a scene singleton. It loads and saves
 * progress in PlayerPrefs as JSON arrays, spawns level prefabs, judges placed answers, records
 * wins and unlocks chapters. Start loads the saved data. A full placement calls CheckWin; a win
 * then runs UpdateScores and CheckForOpenNextChapter, in that order. Chapter and star changes end
 * in RefreshPrefData, which saves the arrays and parses them straight back. Progress is held per
 * chapter index in s_aBestScore, s_aLastLevel and s_aLevelStars, with designLevel giving the
 * chapter count and level counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Theme id shared by all code, loaded in Start from the ThemeType pref with a default of 1.
    /// </summary>
    static public int THEME_TYPE = 1;

	/// <summary>
	/// Placed answer objects, each expected to carry an AnswerProperty; CheckForWin only judges
	/// once every one reports isUse.
	/// </summary>
	public  GameObject[] answers;
    public GameObject[] questions;
    public GameObject[] nests;

    public GameObject levelParent;
    /// <summary>
    /// One prefab array per chapter; InstantiateNewLevel picks the array by chapter index 0 to 6
    /// and the prefab by level index.
    /// </summary>
    public GameObject[] levels1;
    public GameObject[] levels2;
    public GameObject[] levels3;
    public GameObject[] levels4;
    public GameObject[] levels5;
    public GameObject[] levels6;
    public GameObject[] levels7;

    public Color[] txtColors;
  
    public int currentLevel;  
    public int currentChapter;  
    public int maxModeNum = 7;
    /// <summary>
    /// Cached instance filled lazily by the Instance getter.
    /// </summary>
    static GameManager s_instance;  
  
    public int s_iTotalScore = 0;  
    public int WatchedVideoCount = 0;
    public int curStarsCount = 0;
    public int HintCount = 0;
    public int startTimes = 0;
    public int gameTimes = 0;  
  
    /// <summary>
    /// Per-chapter values loaded from and saved to lights_best_score; no code here changes them
    /// apart from loading.
    /// </summary>
    public int[] s_aBestScore = new int[7];
    /// <summary>
    /// Per chapter, 0 means locked and a positive value means open; after winning 0-based level 4
    /// the value becomes at least 6, the 1-based number of the level after it.
    /// </summary>
    public int[] s_aLastLevel = new int[] { 1, 0, 0, 0, 0, 0, 0};
    /// <summary>
    /// One int array per chapter, sized to that chapter's designLevel count; a win stores 2, and
    /// only entries equal to 2 are counted as won.
    /// </summary>
    public List<int[]> s_aLevelStars = new List<int[]>();

    /// <summary>
    /// Level count per chapter; its length decides how many chapters are loaded, reported and
    /// scanned for unlocks.
    /// </summary>
    public int[] designLevel = new int[] { 40, 40, 40, 40, 40, 40, 40 };
    /// <summary>
    /// Finds the scene's GameManager on first use and caches it; returns null while none exists.
    /// </summary>
    public static GameManager Instance {  
        get {  
            if (s_instance == null)  
            {  
                s_instance = GameObject.FindObjectOfType<GameManager>();  
            }  
            return s_instance;  
        }  
    }  

    /// <summary>
    /// Star thresholds read by CheckForOpenNextChapter; Start sets these fields and the ad counts
    /// again, so values set in the Inspector are replaced.
    /// </summary>
    public int needStar1 = 36;
    public int needStar2 = 32;
    public int needStar3 = 30;
    /// <summary>
    /// Watched-video counts that alone unlock chapter index 5 or 6, both in CheckForOpenNextChapter
    /// and in CheckForOpenChapter.
    /// </summary>
    public int needAdsCnt1 = 45;
    public int needAdsCnt2 = 95;
    public bool bPage1 = true;//First Page
    // Use this for initialization  
    void Start () {
        TSUIController.Instance.ShowMain();
        bPage1 = true;

        // Must run before anything reads the progress arrays, since it rebuilds them from the
        // stored JSON.
        InitPrefData();
        HintCount = PlayerPrefs.GetInt("HintCount", 0);
        WatchedVideoCount = PlayerPrefs.GetInt("WatchedVideo", 0);
        THEME_TYPE = PlayerPrefs.GetInt("ThemeType", 1);
        startTimes = PlayerPrefs.GetInt("StartTimes", 0);
        // Counts app launches; AddGameStartTimes reads this stored value to decide whether
        // interstitials may appear.
        PlayerPrefs.SetInt("StartTimes", ++startTimes);
       
        needStar1 = 36;
        needStar2 = 32;
        needStar3 = 30;
        needAdsCnt1 = 45;
        needAdsCnt2 = 95;
    }  
	
	// Update is called once per frame  
    void LateUpdate () {

    }  
  
    // Main Button click  
    public void HomeBtnClick()
    {
        // Hides the game and win panels before showing the main panel.
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        TSUIController.Instance.HideGame();
        TSUIController.Instance.HideWin();

        TSUIController.Instance.ShowMain();
    }

    // Next Button click  
    public void NextBtnClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        StartCoroutine(StartNextBtnClick());
    }

    /// <summary>
    /// Waits 0.5 s after starting the camera fade before replacing the level or switching to level
    /// select.
    /// </summary>
    private IEnumerator StartNextBtnClick()
    {
        // Advances only while another level exists in the chapter; with 40 levels, index 38 moves
        // to 39, while index 39 goes to level select.
        if (currentLevel + 1 < Instance.designLevel[currentChapter])
        {
            currentLevel = currentLevel + 1;
            TSUIController.Instance.FadeCamera();
            yield return new WaitForSeconds(0.5f);
            Instance.InstantiateNewLevel(currentChapter, currentLevel);
            TSUIController.Instance.HideWin();
        }
        else
        {
            TSUIController.Instance.FadeCamera();
            yield return new WaitForSeconds(0.5f);
            TSUIController.Instance.HideWin();
            TSUIController.Instance.ShowLevelSelect(currentChapter);
            // Only the last chapter index gets the "WantMore" store prompt; every other chapter
            // gets "LikeUS".
            if (currentChapter == Instance.designLevel.Length - 1)
            {
                    TSUIController.Instance.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_GOTOSTORE, "WantMore");
            }
            else
            {
                TSUIController.Instance.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_GOTOSTORE, "LikeUS");
            }
        }
    }

    /// <summary>
    /// Counts entries equal to 2 over all chapters as the total score, and reports each chapter's
    /// share as a percentage; for example, 20 won out of 40 gives 0.5, reported as 50.
    /// </summary>
    public void ReportScore()
    {
        int totalScore = 0;//0 to 280
        double[] scores = new double[Instance.designLevel.Length];
        for (int i = 0; i < Instance.designLevel.Length; i++)
        {
            scores[i] = 0;
            for (int k = 0; k < Instance.s_aLevelStars[i].Length; k++)
            {
                if (Instance.s_aLevelStars[i][k] == 2)
                {
                    totalScore++;
                    scores[i]++;
                }
            }
            // scores is a double array, so this division keeps the fraction instead of truncating
            // to 0.
            scores[i] = scores[i] / designLevel[i];
            NorvaZoUtils.Instance.ReportAchievementImmediately(i, scores[i] * 100);
        }
        PlayerPrefs.SetInt("BestScore", totalScore);
        NorvaZoUtils.Instance.ReportScoreImmediately(totalScore);
    }

    // New Level instantiate
    public void InstantiateNewLevel(int iChapter, int iLevel)
    {
        // currentLevel is set before the prefab lookup, so callers can pass any level and the
        // manager follows it.
        currentLevel = iLevel;
        // DestroyImmediate removes the previous Level-tagged object at once rather than at frame
        // end, so it is gone before the new prefab is created and the display is refreshed.
        DestroyImmediate(GameObject.FindGameObjectWithTag("Level"));
        // Initial and default choice; chapter indexes outside 0 to 6 fall back to chapter 0's
        // prefabs.
        GameObject levelPrefab = levels1[currentLevel];
        switch (iChapter)
        {
            case 0:
                levelPrefab = levels1[currentLevel];
                break;
            case 1:
                levelPrefab = levels2[currentLevel];
                break;
            case 2:
                levelPrefab = levels3[currentLevel];
                break;
            case 3:
                levelPrefab = levels4[currentLevel];
                break;
            case 4:
                levelPrefab = levels5[currentLevel];
                break;
            case 5:
                levelPrefab = levels6[currentLevel];
                break;
            case 6:
                levelPrefab = levels7[currentLevel];
                break;
            default:
                levelPrefab = levels1[currentLevel];
                break;
        }
        // Parented under levelParent and placed at its origin.
        GameObject levelIns = Instantiate(levelPrefab, levelParent.transform);
        levelIns.transform.localPosition = Vector3.zero;
        GamePanelController.Instance.RefreshLevelDisplay();
        AddGameStartTimes();
    }

    //Increase game count on every level start
    public void AddGameStartTimes()
    {
        // Only from the third app launch on, every fifth level start shows an interstitial, for
        // example starts 5, 10 and 15; gameTimes is not saved, so this count restarts each run.
        int levelStart = PlayerPrefs.GetInt("StartTimes", 0);
        if (levelStart > 2)
        {
            gameTimes++;
            if (gameTimes % 5 == 0)
            {
                ADSController.Instance.ShowInterstitialAD(ADSController.CROSS_LEVEL);
            }
        }
    }

    // Check for win
    public void CheckForWin()
    {
        // Counts answers in use; a partial placement returns without judging.
        int i = 0;  
        for (int j = 0; j < answers.Length; j++)
        {  
            if (answers[j].GetComponent<AnswerProperty>().isUse)
            {  
                i++;  
            }  
        }
        if (i == answers.Length)
        {  
            CheckWin();  
        }  
    }  

    /// <summary>
    /// Needs every answer to be right. A multi-answer piece is right if its squareIndex matches the
    /// iIndex of at least one object in mutiAnswers. Any other piece needs correctIndex equal to
    /// squareIndex. All pieces are checked even after one fails.
    /// </summary>
    public void CheckWin()
    {
        bool bCorrect = true;
        AnswerProperty answerProperty;
        GameObject[] mutiAnswers;
        int tempQuestionIndex = -1;
        int correctCounts = 0;

        for (int j = 0; j < answers.Length; j++)
        {
            answerProperty = answers[j].GetComponent<AnswerProperty>();
            if (answerProperty.isMutiAnswer)
            {
                mutiAnswers = answerProperty.mutiAnswers;
                correctCounts = 0;
                for (int i = 0; i < mutiAnswers.Length; i++)
                {
                    tempQuestionIndex = mutiAnswers[i].GetComponent<QuestionProperty>().iIndex;
                    if (answerProperty.squareIndex == tempQuestionIndex)
                    {
                        correctCounts++;
                    }
                }
                if (correctCounts == 0) bCorrect = false;
            }
            else
            {
                if (answerProperty.correctIndex != answerProperty.squareIndex)
                {
                    bCorrect = false;
                }
            }
        }

        if (bCorrect)
        {
            // Win
            GamePanelController.Instance.DoWinAction();
            // UpdateScores runs first so the level just won is already stored as 2 when
            // CheckForOpenNextChapter counts the chapter's wins.
            UpdateScores();
            CheckForOpenNextChapter();
        }
        else
        {
            // Lose
            GamePanelController.Instance.DoLoseAction();
        }
    }

    //Check for open chapter
    private void CheckForOpenNextChapter()
    {
        var levelC = s_aLastLevel[currentChapter];
        // Counts won levels, entries equal to 2, in the current chapter only.
        curStarsCount = 0;
        for (int i = 0; i < s_aLevelStars[currentChapter].Length; i++)
        {
            if (s_aLevelStars[currentChapter][i] == 2)
            {
                curStarsCount++;
            }
        }
        // Winning in chapter n may unlock chapter n + 1 by setting its entry to 1, only while that
        // entry is still 0, so each tip appears once; the last chapter index, 6, has no case.
        switch (currentChapter)
        {
            case 0:
                if (curStarsCount >= needStar1 && s_aLastLevel[1] == 0)
                {
                    s_aLastLevel[1] = 1;
                    TSUIController.Instance.ShowTip("Congratulations!\nChapter 2 Unlocked!");
                }
                break;
            case 1:
                if (curStarsCount >= needStar2 && s_aLastLevel[2] == 0)
                {
                    s_aLastLevel[2] = 1;
                    TSUIController.Instance.ShowTip("Congratulations!\nChapter 3 Unlocked!");
                }
                break;
            case 2:
                if (curStarsCount >= needStar3 && s_aLastLevel[3] == 0)
                {
                    s_aLastLevel[3] = 1;
                    TSUIController.Instance.ShowTip("Congratulations!\nChapter 4 Unlocked!");
                }
                break;
            case 3:
                if (curStarsCount >= needStar3 && s_aLastLevel[4] == 0)
                {
                    s_aLastLevel[4] = 1;
                    TSUIController.Instance.ShowTip("Congratulations!\nChapter 5 Unlocked!");
                }
                break;
            case 4:
                if (curStarsCount >= needStar3 || WatchedVideoCount >= needAdsCnt1)
                {
                    if (s_aLastLevel[5] == 0)
                    {
                        s_aLastLevel[5] = 1;
                        TSUIController.Instance.ShowTip("Congratulations!\nChapter 6 Unlocked!");
                    }
                }
                break;
            case 5:
                if (curStarsCount >= needStar3 || WatchedVideoCount >= needAdsCnt2)
                {
                    if (s_aLastLevel[6] == 0)
                    {
                        s_aLastLevel[6] = 1;
                        TSUIController.Instance.ShowTip("Congratulations!\nChapter 7 Unlocked!");
                    }
                }
                break;
        }
        RefreshPrefData();
    }
    /// <summary>
    /// Video-only unlock path: of all chapter indexes only 4 and 5 act, and they test
    /// WatchedVideoCount without looking at stars.
    /// </summary>
    public void CheckForOpenChapter()
    {
        for (int i = 0; i < Instance.designLevel.Length; i++)
        {
            switch (i)
            {
                case 4:
                    if (WatchedVideoCount >= needAdsCnt1 && s_aLastLevel[5] == 0)
                    {
                        s_aLastLevel[5] = 1;
                        TSUIController.Instance.ShowTip("Congratulations!\nChapter 6 Unlocked!");
                    }
                    break;
                case 5:
                    if (WatchedVideoCount >= needAdsCnt2 && s_aLastLevel[6] == 0)
                    {
                        s_aLastLevel[6] = 1;
                        TSUIController.Instance.ShowTip("Congratulations!\nChapter 7 Unlocked!");
                    }
                    break;
            }
        }
        // Guarded because the mode panel instance may not exist when this runs.
        if (ModePanelController.Instance!=null)
        {
            ModePanelController.Instance.RefreshChapterData();
        }
        RefreshPrefData();
    }

    /// <summary>
    /// Unlocks the chapter unconditionally; the tip is 1-based, so index 2 shows "Chapter 3
    /// Unlocked!".
    /// </summary>
    public void UnlockChapter(int unlockChapter)
    {
        Instance.s_aLastLevel[unlockChapter] = 1;
        TSUIController.Instance.ShowTip("Chapter " + (unlockChapter + 1) + " Unlocked!");
        ModePanelController.Instance.RefreshChapterData();
        RefreshPrefData();
    }

    #region Data Save
    //Init pref data
    private void InitPrefData()
    {
        // Cleared first because the stars section appends one array per chapter; without this,
        // each RefreshPrefData would add another seven arrays.
        s_aLevelStars.Clear();
        // total score
        s_iTotalScore = PlayerPrefs.GetInt("lights_total_score", 0);

        // best score    
        int chapterCnt = designLevel.Length;        
        // A stored array of this kind ends up min(stored length, chapter count) long; for example,
        // a saved [3,5] with 7 chapters gives length 2, while longer saves are cut to 7.
        JArray jsbestScore = JArray.Parse(PlayerPrefs.GetString("lights_best_score", "[]"));
        if (jsbestScore.Count() == 0)
        {
            s_aBestScore = new int[chapterCnt];
            for (int i = 0; i < s_aBestScore.Length; i++)
            {
                s_aBestScore[i] = 0;
            }
        }
        else
        {
            if (jsbestScore.Count() < chapterCnt)
            {
                s_aBestScore = new int[jsbestScore.Count()];
            }
            else
            {
                s_aBestScore = new int[chapterCnt];
            }
            for (int i = 0; i < s_aBestScore.Length; i++)
            {
                if (i < jsbestScore.Count())
                {
                    s_aBestScore[i] = (int)jsbestScore[i];
                }
                else
                {
                    s_aBestScore[i] = 0;
                }
            }
        }
        // last level
        JArray jslastLevel = JArray.Parse(PlayerPrefs.GetString("lights_last_level", "[]"));
        // With nothing stored, chapter 0 starts open and the rest locked, giving [1,0,0,0,0,0,0];
        // otherwise the same length rule as the best scores applies.
        if (jslastLevel.Count() == 0)
        {
            s_aLastLevel = new int[chapterCnt];
            for (int i = 0; i < s_aLastLevel.Length; i++)
            {
                if (i == 0)
                {
                    s_aLastLevel[i] = 1;
                }
                else
                {
                    s_aLastLevel[i] = 0;
                }
            }
        }
        else
        {
            if (jslastLevel.Count() < chapterCnt)
            {
                s_aLastLevel = new int[jslastLevel.Count()];
            }
            else
            {
                s_aLastLevel = new int[chapterCnt];
            }
            for (int i = 0; i < s_aLastLevel.Length; i++)
            {
                if (i < jslastLevel.Count())
                {
                    s_aLastLevel[i] = (int)jslastLevel[i];
                }
                else
                {
                    s_aLastLevel[i] = 0;
                }
            }
        }
        // stars
        JArray jslevelStars = JArray.Parse(PlayerPrefs.GetString("lights_level_stars", "[]"));
        // Always ends with one array per chapter, each exactly designLevel[i] long; missing
        // chapters and entries become 0, and extra stored entries are ignored.
        if (jslevelStars.Count() == 0)
        {
            
            for (int i = 0; i < designLevel.Length; i++)
            {
                JArray innerArray = new JArray();                
                int levelCnt = designLevel[i];
                s_aLevelStars.Add(new int[levelCnt]);
                for (int j = 0; j < levelCnt; j++)
                {
                    innerArray.Add(0);
                    s_aLevelStars[i][j] = 0;
                }
                jslevelStars.Add(innerArray);
            }
        }
        else
        {
            for (int i = 0; i < designLevel.Length; i++)
            {
                if (i < jslevelStars.Count())
                {
                    // Each stored element is cast to a JSON array, so a non-array element throws
                    // here.
                    JArray innerArray = (JArray)jslevelStars[i];
                    int levelCnt = designLevel[i];
                    s_aLevelStars.Add(new int[levelCnt]);
                    if (innerArray.Count() < levelCnt)
                    {
                        for (int j = 0; j < levelCnt; j++)
                        {
                            if (j >= innerArray.Count())
                            {
                                innerArray.Add(0);
                                s_aLevelStars[i][j] = 0;
                            }
                            else
                            {
                                s_aLevelStars[i][j] = (int)innerArray[j];
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < levelCnt; j++)
                        {
                            s_aLevelStars[i][j] = (int)innerArray[j];
                        }
                    }
                }
                else
                {
                    int levelCnt = designLevel[i];
                    int[] array = new int[levelCnt];
                    for (int j = 0; j < levelCnt; j++)
                    {
                        array[j] = 0;
                    }
                    s_aLevelStars.Add(array);
                }
            }
        }
    }

    //Save string type
    public void SaveItem(string key,string value)
    {
        // Writes a raw string pref under the given key, separate from the progress keys.
        PlayerPrefs.SetString(key,value);
    }

    // Refresh pref data
    public void RefreshPrefData()
    {
        // Saving before reloading matters: reversed, the reload would overwrite the unsaved
        // in-memory changes with the old stored data.
        UpdatePrefData();
        InitPrefData();
    }
    // Update pref data
    private void UpdatePrefData()
    {
        // total score
        PlayerPrefs.SetInt("lights_total_score", s_iTotalScore);
       
        // best score
        JArray jsbestScore = new JArray();
        // Each progress array is written as JSON text, which InitPrefData parses back.
        for (int i = 0; i < s_aBestScore.Length; i++)
        {
            jsbestScore.Add(s_aBestScore[i]);
        }
        PlayerPrefs.SetString("lights_best_score",jsbestScore.ToString());
        // last level
        JArray jslastLevel = new JArray();
        for (int i = 0; i < s_aLastLevel.Length; i++)
        {
            jslastLevel.Add(s_aLastLevel[i]);
        }
        PlayerPrefs.SetString("lights_last_level",jslastLevel.ToString());
        // stars
        JArray jslevelStars = new JArray();
        for (int i = 0; i < s_aLevelStars.Count; i++)
        {
            JArray innerArray = new JArray();
            for (int j = 0; j < s_aLevelStars[i].Length; j++)
            {
                innerArray.Add(s_aLevelStars[i][j]);
            }
            jslevelStars.Add(innerArray);
        }
        PlayerPrefs.SetString("lights_level_stars",jslevelStars.ToString());
    }
    /// <summary>
    /// Uses currentChapter and currentLevel, so it must run while they still point at the level
    /// just won.
    /// </summary>
    public void UpdateScores()
    {
        UpdateLastLevel();
        UpdateLevelStars();
        RefreshPrefData();
    }
    // Update unlocked level
    private void UpdateLastLevel()
    {
        // Only ever raises the value, so replaying an earlier level keeps the chapter's progress.
        if (currentLevel + 2 > s_aLastLevel[currentChapter])
        {
            s_aLastLevel[currentChapter] = currentLevel + 2;            
        }
    }

    // Update unlocked level stars
    private void UpdateLevelStars()
    {
        // An empty array for the chapter is replaced by a zero-filled one of the designed length
        // before the level is marked.
        int[] items = s_aLevelStars[currentChapter];
        if (items.Length == 0 || items == null)
        {            
            int levelCnt = designLevel[currentChapter];
            items = new int[levelCnt];
            for (int i = 0; i < levelCnt; i++)
            {
                items[i] = 0;
            }
        }
        // A win always stores 2; entries start at 0, so the first win sets the level and later
        // wins change nothing.
        int stars = 2;   
        if (stars > items[currentLevel])
        {
            items[currentLevel] = stars;
            s_aLevelStars[currentChapter] = items;
        }
    }
    #endregion

    /// <summary>
    /// Saves the new total at once; the tip uses the singular form for a count of 1, giving "Got 1
    /// Hint !", and the plural for larger counts.
    /// </summary>
    public void AddHintCount(int count)
    {
        HintCount += count;
        PlayerPrefs.SetInt("HintCount", HintCount);
        if (count>1)
        {
            TSUIController.Instance.ShowTip("Got " + count + " Hints !");
        }
        else
        {
            TSUIController.Instance.ShowTip("Got " + count + " Hint !");
        }
        if (GamePanelController.Instance!=null)
        {
            GamePanelController.Instance.RefreshHintText();
        }
    }

    /// <summary>
    /// Subtracts only while at least one hint remains; the hint text is refreshed in either case.
    /// </summary>
    public void SubHintCount(int count)
    {
        if (HintCount>0)
        {
            HintCount-=count;
            PlayerPrefs.SetInt("HintCount",HintCount);
        }
        GamePanelController.Instance.RefreshHintText();
    }
    /// <summary>
    /// Re-reads the stored count before adding, so the total builds on the saved value, then lets
    /// CheckForOpenChapter unlock chapter index 5 or 6.
    /// </summary>
    public void AddVideoWatchedCount(int count)
    {
        WatchedVideoCount = PlayerPrefs.GetInt("WatchedVideo", 0);
        WatchedVideoCount += count;
        PlayerPrefs.SetInt("WatchedVideo", WatchedVideoCount);
        CheckForOpenChapter();
    }
}  
