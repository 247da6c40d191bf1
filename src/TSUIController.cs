/*
 * Drives the menu screens by toggling panel GameObjects. The main, mode, level-select and game
 * panels act as exclusive views, while the win, tip, confirm and share panels are overlays. It
 * also runs an iTween panel fade, restyles tagged UI from the ThemeType preference, and rebuilds
 * the level grid from GameManager's per-chapter progress. A grid button click leads through
 * ShowGame to GameManager.InstantiateNewLevel.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TSUIController : MonoBehaviour { 
    public Texture2D cameraTexture;
    private bool faded = false;
    public GameObject mainPanel;
    public GameObject menuModePanel;
    public GameObject levelSelectPanel;
    public GameObject winPanel;
    public GameObject tipPanel;
    public GameObject confirmPanel;
    public GameObject gamePanel;
    public GameObject sharePanel;
    public GameObject translatePanel;
    public GameObject grid;
    public Button levelBtn;

    public static TSUIController s_instance;
 
    public static TSUIController Instance {
        get {
            if (s_instance == null) {
                s_instance = FindObjectOfType<TSUIController>();
            }
 
            return s_instance;
        }
    }

    bool CheckIsPad()
    {
        // Divides the pixel diagonal by dpi: 1536x2048 at 264 dpi gives 2560/264, about 9.7
        // inches, which counts as a tablet. A dpi of 0 makes the float division infinite, which
        // also counts as a tablet.
        float screenDiagonalInches =  Mathf.Sqrt (Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
        if (screenDiagonalInches >= 7.0f) {
            Debug.Log("安卓平板");
            return true;
        }else{
            Debug.Log("安卓手机");
            return false;
        }
    }
  


    public void FadeCamera()
    {
        StartCoroutine(FadeCameraStart());
    }

    /// <summary>
    /// Activates the panel, then fades each child in over 0.3 s, starting one frame apart, since
    /// yield return 1 waits a frame. It holds 0.5 s, starts the fade-out, waits out its 0.3 s, and
    /// deactivates the panel.
    /// </summary>
    IEnumerator FadeCameraStart()
    {
        translatePanel.SetActive(true);
        foreach(Transform child in this.translatePanel.transform)
        {
            iTween.FadeTo(child.gameObject, iTween.Hash("amount", 1, "time", 0.3f));
            yield return 1;
        }
        yield return new WaitForSeconds(0.5f);
        FadeCameraOver();
        
        yield return new WaitForSeconds(0.3f);
        translatePanel.SetActive(false);
    }


    private void FadeCameraOver()
    {
        foreach(Transform child in this.translatePanel.transform)
        {
            iTween.FadeTo(child.gameObject, iTween.Hash("amount", 0, "time", 0.3f));
        }
    }
   
    public void ShowMenuMode()
    {
        menuModePanel.SetActive(true);
        levelSelectPanel.SetActive(false);
        mainPanel.SetActive(false);
        gamePanel.SetActive(false);
    }

    /// <summary>
    /// iChapter is not used here; the grid content comes from ReFreshUI.
    /// </summary>
    public void ShowLevelSelect(int iChapter)
    {
        levelSelectPanel.SetActive(true);
        mainPanel.SetActive(false);
        menuModePanel.SetActive(false);
        gamePanel.SetActive(false);
    }

    public void ShowWin()
    {
        winPanel.SetActive(true);
    }
    public void HideWin()
    {
        winPanel.SetActive(false);
    }

    public void HideTip()
    {
        tipPanel.SetActive(false);
    }
    public void ShowTip(string str)
    {
        tipPanel.SetActive(true);
        // tipPanel must carry a TipPanelController, otherwise GetComponent returns null and this
        // line throws.
        tipPanel.GetComponent<TipPanelController>().txt_TipText.text = str;
    }
    public void ShowMain()
    {
        mainPanel.SetActive(true);
        menuModePanel.SetActive(false);
        levelSelectPanel.SetActive(false);
        gamePanel.SetActive(false);
    }

    public void ShowConfirm(int confirmType, string textKey = "")
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        confirmPanel.SetActive(true);
        TSConfirmPanel.Instance.ShowConfirmPanelContent(confirmType,textKey);
    }

    /// <summary>
    /// Behaves like the other overload with an empty textKey.
    /// </summary>
    public void ShowConfirm(int confirmType)
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        confirmPanel.SetActive(true);
        TSConfirmPanel.Instance.ShowConfirmPanelContent(confirmType, string.Empty);
    }

    public void HideConfirm()
    {
        confirmPanel.SetActive(false);
    }

    public void ShowGame(int iChapter, int iLevel)
    {
        
        levelSelectPanel.SetActive(false);
        gamePanel.SetActive(true);
        // iLevel is zero-based, as passed from the grid buttons built in ReFreshUI.
        GameManager.Instance.InstantiateNewLevel(iChapter,iLevel);
    }

    public void HideGame()
    {
        gamePanel.SetActive(false);
    }
    
    public void ShowShare()
    {
        sharePanel.SetActive(true);
    }

    public void HideShare()
    {
        sharePanel.SetActive(false);
    }

    /// <summary>
    /// ThemeChange sprites always reload from the theme folder. ThemeTheChange sprites reload from
    /// the theme folder for themes 9 and 10 and from the common folder otherwise, and
    /// ThemeNotChange objects are hidden for 9 and 10. Sprites reload by their current name, so
    /// every folder needs matching names. The logo gets s_logo2 for theme 9, keeps its sprite for
    /// theme 10, and gets s_logo1 otherwise.
    /// </summary>
    public void UpdateThemeDisplay()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("ThemeChange");
        GameObject[] theNotChangeList = GameObject.FindGameObjectsWithTag("ThemeNotChange");
        GameObject[] theTheChangeList = GameObject.FindGameObjectsWithTag("ThemeTheChange");
        GameObject[] txtList = GameObject.FindGameObjectsWithTag("ThemeTxtChange");
        GameObject logo = GameObject.FindGameObjectWithTag("Logo");
        int themeType = PlayerPrefs.GetInt("ThemeType",1);
        // A missing preference means theme 1; theme 3, for example, loads from "theme/t3/".
        string path = "theme/t" + themeType + "/";
        if (themeType == 9 || themeType == 10)
        {

            if (logo != null)
            {
                if (themeType == 9)
                {
                    logo.GetComponent<Image>().sprite = Resources.Load<Sprite>("theme/common/s_logo2");
                }
                
            }
            
            for (int i = 0; i < theNotChangeList.Length; i++)
            {
                theNotChangeList[i].transform.localScale = Vector3.zero;
            }
            for (int i = 0; i < theTheChangeList.Length; i++)
            {
                string name = theTheChangeList[i].GetComponent<Image>().sprite.name;
                
                theTheChangeList[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + name);
            }
        }
        else
        {
            
            if (logo != null)
            {
                logo.GetComponent<Image>().sprite = Resources.Load<Sprite>("theme/common/s_logo1");

            }
            for (int i = 0; i < theNotChangeList.Length; i++)
            {
                theNotChangeList[i].transform.localScale = Vector3.one;
            }
            for (int i = 0; i < theTheChangeList.Length; i++)
            {
                string name = theTheChangeList[i].GetComponent<Image>().sprite.name;
                
                theTheChangeList[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("theme/common/" + name);
            }
        }
        
        for (int i = 0; i < list.Length; i++)
        {
            string name = list[i].GetComponent<Image>().sprite.name;
            
            list[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(path + name);
        }
        for (int i = 0; i < txtList.Length; i++)
        {
            // Colors are indexed by GameManager.THEME_TYPE minus one, so THEME_TYPE is 1-based and
            // must stay within txtColors.
            txtList[i].GetComponent<Text>().color = GameManager.Instance.txtColors[GameManager.THEME_TYPE-1];
        }
    }

    void Start()
    {
        // Adds iTween's full-screen camera-fade overlay with cameraTexture at depth 200.
        iTween.CameraFadeAdd(cameraTexture, 200);
       
    }

    void Update()
    {
       
    }

    public void ReFreshUI(int iChapter)
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed while this
            // loop walks the old buttons.
            Destroy(grid.transform.GetChild(i).gameObject);
        }
        // maxClear is the 1-based highest unlocked level. With maxClear 3, buttons 1 and 2 turn
        // green and are clickable, 3 keeps its colour and is clickable, and 4 onward turn red and
        // are disabled.
        int maxClear = GameManager.Instance.s_aLastLevel[iChapter];
        for (int i = 0; i < GameManager.Instance.designLevel[iChapter]; i++)
        {
            Button btn_Temp = Instantiate(this.levelBtn);
            btn_Temp.transform.parent = this.grid.transform;
            btn_Temp.transform.localPosition = Vector3.zero;
            
            btn_Temp.GetComponentInChildren<Text>().text = (i + 1).ToString();

            if(btn_Temp.GetComponent<GUIAnim>())
                btn_Temp.GetComponent<GUIAnim>().MoveIn(GUIAnimSystem.eGUIMove.Self);

            if (i + 1 > maxClear)
            {
                btn_Temp.GetComponent<Button>().enabled = false;
                btn_Temp.GetComponentInChildren<Text>().color = Color.red;
            }
            else
            {
                if (i + 1 < maxClear)
                {
                    btn_Temp.GetComponentInChildren<Text>().color = Color.green;
                }
                btn_Temp.onClick.AddListener(delegate()
                {
                    // Parses the button's label at click time and subtracts one, so label "5"
                    // opens level index 4.
                    this.ShowGame(iChapter, (int.Parse(btn_Temp.GetComponentInChildren<Text>().text) - 1));
                });
            }
        }
    }
    
    
    
}
