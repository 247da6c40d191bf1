// Stand-in for Unity's UI module (UnityEngine.UI) and UnityEngine.Events: Image, Text, Button,
// CanvasScaler, UnityEvent and UnityAction. Nothing is drawn; the values are kept.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        // Listeners added at run time are not copied by Instantiate, as in Unity.
        internal override Component CloneFor(GameObject owner)
        {
            Button b = (Button)base.CloneFor(owner);
            b.onClick = new ButtonClickedEvent();
            return b;
        }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}
