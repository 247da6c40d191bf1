/*
 * Animates the level-complete panel, which TSUIController.ShowWin and HideWin toggle. Enabling it
 * moves its five GUIAnim parts in, disabling it moves them out, and BlackBgMoveInEnd plays the
 * victory particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinPanelController : MonoBehaviour
{
    public GUIAnim m_BlackBg;
    public GUIAnim m_ConText;
    public GUIAnim m_HomeBtn;
    public GUIAnim m_NextBtn;
    public GUIAnim m_Bg;

    public ParticleSystem ps_VictoryPart;

    /// <summary>
    /// Copied from GameManager once, in Start.
    /// </summary>
    private int curLevel = 0;
    private int curChapter = 0;

    public static WinPanelController s_instance;

    public static WinPanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<WinPanelController>();
            }

            return s_instance;
        }
    }

    void Start()
    {
        // Start runs only once, after the first OnEnable, so later wins keep the chapter and level
        // read at that first activation.
        curChapter = GameManager.Instance.currentChapter;
        curLevel = GameManager.Instance.currentLevel;

    }
    void OnEnable()/*激活*/
    {
        m_BlackBg.MoveIn(GUIAnimSystem.eGUIMove.Self);
        m_Bg.MoveIn(GUIAnimSystem.eGUIMove.Self);
        m_ConText.MoveIn(GUIAnimSystem.eGUIMove.Self);
        m_HomeBtn.MoveIn(GUIAnimSystem.eGUIMove.Self);
        m_NextBtn.MoveIn(GUIAnimSystem.eGUIMove.Self);


    }
    void OnDisable()/*隐藏*/
    {
        m_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
        m_Bg.MoveOut(GUIAnimSystem.eGUIMove.Self);
        m_ConText.MoveOut(GUIAnimSystem.eGUIMove.Self);
        m_HomeBtn.MoveOut(GUIAnimSystem.eGUIMove.Self);
        m_NextBtn.MoveOut(GUIAnimSystem.eGUIMove.Self);

    }
    void Update()
    {


    }

    /// <summary>
    /// 结束界面动画开始事件
    /// </summary>
    public void BlackBgMoveInEnd()
    {
        // Starts the victory particles once the background's entry animation ends.
        ps_VictoryPart.Play();
    }
}
