/*
 * Animates the tip popup: activating it slides the dark background and the panel in, and HideTip
 * slides them out. MoveOutEnd deactivates the GameObject, so the next activation replays the entry
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanelController : MonoBehaviour
{
    public GUIAnim img_BlackBg;
    public GUIAnim img_TipPanel;
	public Text txt_TipText; 


    private static TipPanelController s_instance;

    public static TipPanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<TipPanelController>();
            }

            return s_instance;
        }
    }


    /// <summary>
    /// Runs on every activation, including the one done by TSUIController.ShowTip.
    /// </summary>
    void OnEnable()
    {
        this.img_BlackBg.MoveIn(GUIAnimSystem.eGUIMove.Self);
        this.img_TipPanel.MoveIn(GUIAnimSystem.eGUIMove.Self);
    }

    void OnDisable()
    {
        
    }

    public void MoveOutEnd()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowTip()
    {

    }

    public void HideTip()
    {
        // Only starts the move-out; the object stays active until MoveOutEnd runs.
        this.img_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
        this.img_TipPanel.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }
    
    void Start()
    {

    }

    void Update()
    {

    }
}
