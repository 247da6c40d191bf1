using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// References for one level-select button, filled by InitLevelPanel.
/// </summary>
public class LevelBtnController : MonoBehaviour
{

    public Image img_LevelBg;
    public Text txt_Level;
    public GUIAnim m_LightBg;
    public Image img_LightBg;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
