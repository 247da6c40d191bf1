// Stand-in for the Unity engine's player loop and its static services (Time, Screen, Input,
// Application, Debug, Handheld, SceneManager, coroutines). Engine is stand-in only: the host (the
// console player, or a test) calls Engine.Frame to run one frame of a given length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> s_Roots = new List<Transform>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        internal static event Action<float> ticked;
        internal static int s_Loading;
        internal static int s_FrameCount;
        internal static bool s_InFrame;
        internal static string s_PendingScene;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, tweens, LateUpdate, triggers, destroys.</summary>
        public static void Frame(float deltaTime)
        {
            s_FrameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            s_InFrame = true;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.m_Started && Live(b))
                {
                    b.m_Started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
                if (b.m_Started && Live(b)) Send(b, "Update");
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!s_Coroutines.Contains(c)) continue;
                if (!c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy) s_Coroutines.Remove(c);
                else if (c.Ready && !c.Step()) s_Coroutines.Remove(c);
            }
            foreach (Invocation i in s_Invokes.Where(i => i.at <= Time.time + 1e-4f).ToArray())
            {
                s_Invokes.Remove(i);
                if (i.owner) Send(i.owner, i.method);
            }
            if (ticked != null) ticked(deltaTime);
            foreach (MonoBehaviour b in Behaviours())
                if (b.m_Started && Live(b)) Send(b, "LateUpdate");
            // OnTriggerEnter is sent here after LateUpdate, judged by the positions at that
            // moment; Unity runs physics and its trigger messages in the fixed step before Update.
            Physics.Step();
            Input.s_Down.Clear();
            s_InFrame = false;
            foreach (Object o in s_PendingDestroy.ToArray())
                if (o) DestroyNow(o);
            s_PendingDestroy.Clear();
            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                s_PendingScene = null;
                LoadNow(scene);
            }
        }

        /// <summary>The key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.s_Down.Add(key);
        }

        /// <summary>Destroys every object and clears all engine state, for a new run in the same process.</summary>
        public static void Reset()
        {
            foreach (Transform root in s_Roots.ToArray()) MarkDestroyed(root.gameObject);
            s_Roots.Clear();
            s_PendingDestroy.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingScene = null;
            s_Loading = 0;
            s_FrameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Screen.width = 750;
            Screen.height = 1334;
            Screen.dpi = 326;
            Input.s_Down.Clear();
            Application.quitRequested = false;
            Debug.lines.Clear();
            PlayerPrefs.path = null;
            Social.Active = null;
            Heyzap.HZIncentivizedAd.watchedToEnd = true;
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        // Every object active in the hierarchy, depth first; inactive subtrees are skipped.
        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform root in s_Roots.ToArray()) Collect(root, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.m_Active || t.m_Destroyed) return;
            list.Add(t.gameObject);
            foreach (Transform child in t.m_Children) Collect(child, list);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(go => go.m_Components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            s_Methods[key] = found;
            return found;
        }

        // Calls a message on a script; an exception is logged and play goes on, as in Unity.
        internal static void Send(MonoBehaviour b, string method, object value = null)
        {
            MethodInfo m = FindMethod(b.GetType(), method);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (s_Loading > 0) return;
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour b && !b.m_Destroyed) Wake(b);
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_Active) Activate(child.gameObject);
        }

        // OnDisable, and the object's coroutines stop.
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour b && !b.m_Destroyed)
                {
                    s_Coroutines.RemoveAll(r => r.m_Owner == b);
                    if (b.m_Awoken && b.enabled) Send(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_Active) Deactivate(child.gameObject);
        }

        /// <summary>
        /// No OnDestroy message is sent for a destroyed object or component, where Unity sends
        /// OnDestroy to each of its scripts that has been awoken.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && s_Loading == 0) Deactivate(go);
                Transform t = go.transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                else s_Roots.Remove(t);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.m_Awoken && b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            foreach (Transform child in go.transform.m_Children) MarkDestroyed(child.gameObject);
        }

        // Copies the object with its children and components; references to objects inside the copied
        // tree are pointed at their copies.
        internal static T Instantiate<T>(T original, Transform parent, bool keepWorld) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            s_Loading++;
            GameObject copy = Clone(source, map);
            Remap(map);
            copy.name = source.name + "(Clone)";
            copy.transform.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(copy.transform);
            else s_Roots.Add(copy.transform);
            if (keepWorld) copy.transform.position = source.transform.position;
            s_Loading--;
            if (s_Loading == 0 && copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.m_Active = source.m_Active;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = c.CloneFor(go);
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = Clone(child.gameObject, map);
                childCopy.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(childCopy.transform);
            }
            return go;
        }

        static void Remap(Dictionary<Object, Object> map)
        {
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList())
            {
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    // Every field is remapped here, private or not, but only where it holds an
                    // Object or an Object array; Unity remaps only serialized fields, and it also
                    // remaps the references held in serialized lists.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        Object copy;
                        if (value is Object o && map.TryGetValue(o, out copy)) f.SetValue(c, copy);
                        else if (value is Object[] array)
                        {
                            Object[] copies = (Object[])array.Clone();
                            for (int i = 0; i < copies.Length; i++)
                                if (!ReferenceEquals(copies[i], null) && map.TryGetValue(copies[i], out copy)) copies[i] = copy;
                            f.SetValue(c, copies);
                        }
                    }
                }
            }
        }

        internal static void LoadScene(string sceneName)
        {
            // Outside a frame the load happens at once here, while Unity's LoadScene always
            // completes during the next frame.
            if (s_InFrame) s_PendingScene = sceneName;
            else LoadNow(sceneName);
        }

        // Destroys the current scene, then builds the named one; Awake and OnEnable wait until it is complete.
        static void LoadNow(string sceneName)
        {
            Action build;
            if (!SceneManagement.SceneManager.builders.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (Transform root in s_Roots.ToArray()) DestroyNow(root.gameObject);
            s_Loading++;
            try
            {
                build();
            }
            finally
            {
                s_Loading--;
            }
            foreach (Transform root in s_Roots.ToArray())
                if (root.gameObject.m_Active) Activate(root.gameObject);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal string m_MethodName;
        int m_Frame;
        float m_ResumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        // Any other yielded value waits one frame.
        internal bool Ready { get { return Engine.s_FrameCount > m_Frame && Time.time >= m_ResumeAt - 1e-4f; } }

        internal bool Step()
        {
            try
            {
                if (!m_Routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            m_Frame = Engine.s_FrameCount;
            // A yielded Coroutine or IEnumerator also waits only one frame here, whereas Unity
            // waits until that nested routine has finished.
            WaitForSeconds wait = m_Routine.Current as WaitForSeconds;
            m_ResumeAt = wait != null ? Time.time + wait.m_Seconds : 0f;
            return true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Both values come only from the lengths the host passes to Engine.Frame, not from the
        /// real clock as in Unity.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed defaults that Engine.Reset restores; in Unity they are read-only and
        /// report the real display.
        /// </summary>
        public static int width { get; set; } = 750;
        public static int height { get; set; } = 1334;
        public static float dpi { get; set; } = 326;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }
    }

    public static class Application
    {
        /// <summary>Stand-in only: set by Quit; the host ends when it sees it.</summary>
        public static bool quitRequested;

        /// <summary>
        /// Only logs the address, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        /// <summary>
        /// Only logs and sets the flag, where Unity's Quit ends the player itself.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // Only logs, where Unity makes a handheld device vibrate.
            Debug.Log("Handheld.Vibrate");
        }
    }

    public static class Debug
    {
        /// <summary>Stand-in only: every line logged since the last Engine.Reset.</summary>
        public static readonly List<string> lines = new List<string>();

        public static void Log(object message)
        {
            Write(Convert.ToString(message));
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }

        static void Write(string line)
        {
            lines.Add(line);
            Console.WriteLine(line);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Stand-in only: the game registers a builder for each of its scenes by name.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        // Inside a frame the load happens at its end, as in Unity.
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
