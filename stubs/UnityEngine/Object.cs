// Stand-in for the Unity engine: objects, game objects and components, written from what the
// game's scripts and the start call. Player runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = string.Empty;

        internal bool m_bDestroyed = false;

        /// <summary>
        /// False for null and for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.m_bDestroyed;
        }

        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name here, while Unity's Instantiate appends "(Clone)"
            // to it.
            return original.Clone();
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Player.m_lDestroyQueue.Add(obj);
        }

        internal virtual void DestroyNow()
        {
            m_bDestroyed = true;
        }
    }

    public class Sprite : Object
    {
    }

    public class GameObject : Object
    {
        public Transform transform = null;

        private bool m_bActive = true;
        private List<Component> m_lComponents = new List<Component>();

        /// <summary>
        /// A Transform subtype among the components, such as RectTransform, becomes the transform.
        /// </summary>
        public GameObject(string szName, params Type[] aComponents)
        {
            name = szName;
            Player.m_lObjects.Add(this);

            Type transformType = Array.Find(aComponents, type => typeof(Transform).IsAssignableFrom(type));
            transform = (Transform)AddComponent(transformType ?? typeof(Transform));

            foreach (Type type in aComponents)
            {
                if (type != transformType)
                {
                    AddComponent(type);
                }
            }
        }

        public bool activeSelf
        {
            get { return m_bActive; }
        }

        public bool activeInHierarchy
        {
            get { return m_bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool bActive)
        {
            m_bActive = bActive;
            Player.Wake();
        }

        public T GetComponent<T>() where T : Component
        {
            // A component passed to Destroy stays in this list in the stub, so GetComponent still
            // returns it and it tests false, whereas Unity no longer finds it.
            foreach (Component component in m_lComponents)
            {
                if (component is T result)
                {
                    return result;
                }
            }

            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return Attach((Component)Activator.CreateInstance(type));
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            m_lComponents.Add(component);

            if (component is MonoBehaviour behaviour)
            {
                Player.m_lBehaviours.Add(behaviour);
            }

            Player.Wake();
            return component;
        }

        /// <summary>
        /// A copy at the root with its own copies of the components and children.
        /// </summary>
        internal GameObject Clone()
        {
            GameObject clone = (GameObject)MemberwiseClone();
            clone.m_lComponents = new List<Component>();
            Player.m_lObjects.Add(clone);

            foreach (Component component in m_lComponents)
            {
                Component copy = component.Copy();

                if (component == transform)
                {
                    clone.transform = (Transform)copy;
                }

                clone.Attach(copy);
            }

            foreach (Transform child in transform.m_lChildren)
            {
                child.gameObject.Clone().transform.SetParent(clone.transform, false);
            }

            return clone;
        }

        internal override void DestroyNow()
        {
            if (m_bDestroyed)
            {
                return;
            }

            base.DestroyNow();

            foreach (Component component in m_lComponents)
            {
                component.DestroyNow();
            }

            foreach (Transform child in transform.m_lChildren.ToArray())
            {
                child.gameObject.DestroyNow();
            }

            transform.SetParent(null, false);

            Player.m_lObjects.Remove(this);
            Player.m_lBehaviours.RemoveAll(behaviour => behaviour.gameObject == this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = Vector3.one;

        internal Transform m_Parent = null;
        internal List<Transform> m_lChildren = new List<Transform>();

        public Transform parent
        {
            get { return m_Parent; }
        }

        /// <summary>
        /// The stand-in keeps no world positions, so worldPositionStays changes nothing.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (m_Parent != null)
            {
                m_Parent.m_lChildren.Remove(this);
            }

            m_Parent = parent;

            if (parent != null)
            {
                parent.m_lChildren.Add(this);
            }

            Player.Wake();
        }

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.m_Parent = null;
            copy.m_lChildren = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// In this stub, yielding this waits one frame like any other value, because Player resumes
    /// coroutines after the Updates. Unity resumes it after rendering, at the very end of the
    /// frame.
    /// </summary>
    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// Awake, Start and Update are found by name, public or not, and called by Player.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool m_bAwoken = false;
        internal bool m_bStarted = false;

        /// <summary>
        /// Runs the routine to its first yield; Player resumes it after each frame's Updates.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Player.m_lCoroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
            }
        }

        internal void Call(string szMethod)
        {
            MethodInfo method = GetType().GetMethod(szMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.m_bAwoken = false;
            copy.m_bStarted = false;
            return copy;
        }
    }
}
