// Stand-in for the Unity engine's UI components and events: they hold what the game's scripts set,
// and Player prints and presses them.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> m_lListeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_lListeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_lListeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1.0f, 1.0f, 1.0f);
    }

    public class Image : Graphic
    {
        public Sprite sprite = null;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>
        /// A copy starts with its own event and no listeners.
        /// </summary>
        internal override Component Copy()
        {
            Button copy = (Button)base.Copy();
            copy.onClick = new Events.UnityEvent();
            return copy;
        }
    }

    public class ScrollRect : Component
    {
        public float verticalNormalizedPosition = 1.0f;
    }
}
