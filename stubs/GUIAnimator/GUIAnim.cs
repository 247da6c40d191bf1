// Stand-in for the GUI animator package's GUIAnim and GUIAnimSystem (global namespace). A move in or
// out takes a short time, then raises the GUIAnim's move-in-ended or move-out-ended event, which the
// scene wires. Nothing is drawn, so nothing moves on screen.
using UnityEngine;
using UnityEngine.Events;

public class GUIAnimSystem : MonoBehaviour
{
    public enum eGUIMove
    {
        Self
    }

    static GUIAnimSystem s_Instance;

    // When on, every GUIAnim moves in at its Start.
    public bool m_AutoAnimation = true;

    public static GUIAnimSystem Instance
    {
        get
        {
            if (s_Instance == null) s_Instance = FindObjectOfType<GUIAnimSystem>();
            return s_Instance;
        }
    }
}

public class GUIAnim : MonoBehaviour
{
    const float MoveTime = 0.3f;

    public UnityEvent m_MoveInEnded = new UnityEvent();
    public UnityEvent m_MoveOutEnded = new UnityEvent();

    bool m_MovingIn;
    float m_Remaining = -1f;

    void Start()
    {
        if (GUIAnimSystem.Instance != null && GUIAnimSystem.Instance.m_AutoAnimation) MoveIn();
    }

    // A move asked for on an inactive object waits until the object is active again.
    public void MoveIn(GUIAnimSystem.eGUIMove move = GUIAnimSystem.eGUIMove.Self)
    {
        m_MovingIn = true;
        m_Remaining = MoveTime;
    }

    public void MoveOut(GUIAnimSystem.eGUIMove move = GUIAnimSystem.eGUIMove.Self)
    {
        m_MovingIn = false;
        m_Remaining = MoveTime;
    }

    void Update()
    {
        if (m_Remaining < 0f) return;
        m_Remaining -= Time.deltaTime;
        if (m_Remaining > 0f) return;
        m_Remaining = -1f;
        if (m_MovingIn) m_MoveInEnded.Invoke();
        else m_MoveOutEnded.Invoke();
    }

    internal override Component CloneFor(GameObject owner)
    {
        GUIAnim copy = (GUIAnim)base.CloneFor(owner);
        copy.m_MoveInEnded = new UnityEvent();
        copy.m_MoveOutEnded = new UnityEvent();
        return copy;
    }
}
