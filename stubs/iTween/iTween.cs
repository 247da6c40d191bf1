// Stand-in for the iTween animation package (global namespace): tweens of position, scale and alpha,
// a shake, and the camera fade layer. Tweens run frame by frame, end on their exact target and then
// send oncomplete; a new tween of the same kind on an object replaces the running one. Easing is linear.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween
{
    public enum EaseType
    {
        linear,
        easeOutBack
    }

    enum Kind
    {
        Move,
        Scale,
        Fade,
        Shake
    }

    static readonly List<iTween> s_Tweens = new List<iTween>();
    static readonly System.Random s_Random = new System.Random();

    GameObject m_Target;
    Kind m_Kind;
    Hashtable m_Args;
    bool m_IsLocal;
    float m_Time;
    float m_Delay;
    float m_Elapsed;
    bool m_Begun;
    Vector3 m_From;
    Vector3 m_To;

    static iTween()
    {
        Engine.ticked += Tick;
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Add(target, Kind.Move, args, (Vector3)args["position"]);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Add(target, Kind.Scale, args, (Vector3)args["scale"]);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    // Changes the alpha of the Image or Text on the object; "amount" is read like "alpha".
    public static void FadeTo(GameObject target, Hashtable args)
    {
        // Only the alpha of a UI Image or Text is changed here, and an object with neither is left
        // as it is; iTween's FadeTo works on renderer materials instead.
        float alpha = System.Convert.ToSingle(args.ContainsKey("alpha") ? args["alpha"] : args["amount"]);
        Add(target, Kind.Fade, args, new Vector3(alpha, 0, 0));
    }

    // Moves the object at random within amount of where it stood, then puts it back there.
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Add(target, Kind.Shake, Hash("time", time), amount);
    }

    // A full-screen layer drawn with the texture at the given depth; nothing is drawn here.
    public static void CameraFadeAdd(Texture2D texture, int depth)
    {
        // The texture and depth are ignored and the bare object is not returned, whereas iTween's
        // CameraFadeAdd returns the fade object it builds with that texture.
        new GameObject("iTween Camera Fade");
    }

    static void Add(GameObject target, Kind kind, Hashtable args, Vector3 to)
    {
        s_Tweens.RemoveAll(t => t.m_Target == target && t.m_Kind == kind);
        s_Tweens.Add(new iTween
        {
            m_Target = target,
            m_Kind = kind,
            m_Args = args,
            m_To = to,
            m_IsLocal = args.ContainsKey("isLocal") && (bool)args["isLocal"],
            m_Time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f,
            m_Delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f
        });
    }

    static void Tick(float deltaTime)
    {
        foreach (iTween tween in s_Tweens.ToArray())
        {
            if (!tween.m_Target) s_Tweens.Remove(tween);
            else if (tween.m_Target.activeInHierarchy && tween.Advance(deltaTime))
            {
                s_Tweens.Remove(tween);
                tween.Complete();
            }
        }
    }

    // True once the tween stands on its target.
    bool Advance(float deltaTime)
    {
        m_Elapsed += deltaTime;
        if (m_Elapsed < m_Delay) return false;
        if (!m_Begun)
        {
            m_Begun = true;
            m_From = Read();
        }
        float t = m_Time <= 0f ? 1f : System.Math.Min(1f, (m_Elapsed - m_Delay) / m_Time);
        if (m_Kind == Kind.Shake)
        {
            Vector3 offset = new Vector3(m_To.x * Next(), m_To.y * Next(), m_To.z * Next());
            Write(t >= 1f ? m_From : m_From + offset);
        }
        else
        {
            Write(t >= 1f ? m_To : m_From + (m_To - m_From) * t);
        }
        return t >= 1f;
    }

    static float Next()
    {
        return (float)(s_Random.NextDouble() * 2 - 1);
    }

    Vector3 Read()
    {
        Transform transform = m_Target.transform;
        switch (m_Kind)
        {
            case Kind.Move:
                return m_IsLocal ? transform.localPosition : transform.position;
            case Kind.Scale:
                return transform.localScale;
            case Kind.Fade:
                Image image = m_Target.GetComponent<Image>();
                Text text = m_Target.GetComponent<Text>();
                return new Vector3(image ? image.color.a : text ? text.color.a : 1f, 0, 0);
            default:
                return transform.localPosition;
        }
    }

    void Write(Vector3 value)
    {
        Transform transform = m_Target.transform;
        switch (m_Kind)
        {
            case Kind.Move:
                if (m_IsLocal) transform.localPosition = value;
                else transform.position = value;
                break;
            case Kind.Scale:
                transform.localScale = value;
                break;
            case Kind.Fade:
                Image image = m_Target.GetComponent<Image>();
                Text text = m_Target.GetComponent<Text>();
                if (image) image.color = new Color(image.color.r, image.color.g, image.color.b, value.x);
                if (text) text.color = new Color(text.color.r, text.color.g, text.color.b, value.x);
                break;
            default:
                transform.localPosition = value;
                break;
        }
    }

    void Complete()
    {
        string method = m_Args["oncomplete"] as string;
        if (method == null) return;
        GameObject receiver = m_Args.ContainsKey("oncompletetarget") ? (GameObject)m_Args["oncompletetarget"] : m_Target;
        if (receiver) receiver.SendMessage(method, m_Args["oncompleteparams"]);
    }
}
