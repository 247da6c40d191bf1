// Stand-in for the Unity engine (UnityEngine.CoreModule): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the lifecycle that Engine.cs drives. Only the members that the
// game's scripts call, plus what the scene builder, the player and the tests need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Unity's ToString gives the name followed by the type in parentheses, as "Player
        /// (UnityEngine.GameObject)"; this stub gives the bare name.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original, null, true);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Instantiate(original, parent, false);
        }

        // Destroyed at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (Alive(obj)) Engine.s_PendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (Alive(obj)) Engine.DestroyNow(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // Components on active objects, in the order of the hierarchy.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so asking for GameObject gives an empty array here,
            // while Unity returns the active game objects.
            return Engine.ActiveObjects().SelectMany(go => go.m_Components).OfType<T>().ToArray();
        }

        // Searches active objects only, as Unity does.
        public static Object FindObjectOfType(Type type)
        {
            // A GameObject type finds nothing here either and gives null, unlike Unity.
            foreach (GameObject go in Engine.ActiveObjects())
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        readonly Transform m_Transform;
        /// <summary>
        /// Any string is kept here; Unity throws when a tag is set that is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (root) Engine.s_Roots.Add(m_Transform);
        }

        public Transform transform { get { return m_Transform; } }
        public bool activeInHierarchy
        {
            get { return m_Active && !m_Destroyed && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == m_Active) return;
            bool was = activeInHierarchy;
            m_Active = value;
            Engine.ActivationChanged(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T t && !c.m_Destroyed) return t;
            return default(T);
        }

        // Active objects only, depth first, this object first.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in m_Transform.m_Children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy && Engine.s_Loading == 0)
                Engine.Wake(b);
            return c;
        }

        // Calls the method on every MonoBehaviour of an active object, private methods too.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour b && !b.m_Destroyed)
                    Engine.Send(b, methodName, value);
        }

        /// <summary>
        /// A tag that is not defined gives null here, and an empty array in the method below, where
        /// Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.ActiveObjects().FirstOrDefault(go => go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.ActiveObjects().Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        // A copy for Instantiate starts with fresh engine state; the copy's own fields are kept.
        internal virtual Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.m_GameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value == m_Enabled) return;
                m_Enabled = value;
                if (this is MonoBehaviour b && b.m_Awoken && gameObject.activeInHierarchy && Engine.s_Loading == 0)
                    Engine.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
            b.m_Awoken = false;
            b.m_Started = false;
            return b;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Runs to the first yield at once, as Unity does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            if (c.Step()) Engine.s_Coroutines.Add(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            Coroutine c = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
            if (c != null) c.m_MethodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.s_Coroutines.RemoveAll(c => c.m_Routine == routine);
        }

        // Stops only what StartCoroutine(string) started under that name on this behaviour.
        public void StopCoroutine(string methodName)
        {
            Engine.s_Coroutines.RemoveAll(c => c.m_Owner == this && c.m_MethodName == methodName);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.s_Invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.s_Invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        // World position: the parent's position plus the local one (no rotation or scale here).
        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 world = position;
                bool was = gameObject.activeInHierarchy;
                if (m_Parent != null) m_Parent.m_Children.Remove(this);
                else Engine.s_Roots.Remove(this);
                m_Parent = value;
                if (value != null) value.m_Children.Add(this);
                else Engine.s_Roots.Add(this);
                position = world;
                Engine.ActivationChanged(gameObject, was);
            }
        }

        public int childCount { get { return m_Children.Count; } }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return m_Children[index]; }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = m_Parent != null ? m_Parent.m_Children : Engine.s_Roots;
            list.Remove(this);
            list.Insert(Math.Min(index, list.Count), this);
        }

        public IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }
    }
}
