// Stand-in for the Unity engine: the player loop, scene loading, time, input and the screen, which
// here is a text print in place of the renderer. Player is the stand-in's own: the start hands it
// the build settings and drives frames and input through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        internal static List<GameObject> m_lObjects = new List<GameObject>();
        internal static List<MonoBehaviour> m_lBehaviours = new List<MonoBehaviour>();
        internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> m_lCoroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static List<Object> m_lDestroyQueue = new List<Object>();

        private static Action[] m_aBuildSettings = null;
        private static bool m_bBuilding = false;
        private static List<UI.Button> m_lShownButtons = new List<UI.Button>();

        /// <summary>
        /// Takes a builder for each build index and loads scene 0 at once.
        /// </summary>
        public static void Start(Action[] aBuildSettings)
        {
            m_aBuildSettings = aBuildSettings;
            Application.quitRequested = false;
            SceneManager.m_nPendingScene = -1;
            LoadScene(0);
        }

        public static void Click()
        {
            Input.m_bMouseDown = true;
        }

        public static void PressKey(KeyCode eKey)
        {
            Input.m_eKeyDown = eKey;
        }

        /// <summary>
        /// Stops early once the game has quit.
        /// </summary>
        public static void RunFrames(int nFrames)
        {
            for (int nFrame = 0; nFrame < nFrames && !Application.quitRequested; ++nFrame)
            {
                RunFrame();
            }
        }

        /// <summary>
        /// Awakes each behaviour that is active in the hierarchy and has not woken yet, in creation
        /// order. Nothing wakes while a scene is being built.
        /// </summary>
        internal static void Wake()
        {
            if (m_bBuilding)
            {
                return;
            }

            foreach (MonoBehaviour behaviour in m_lBehaviours.ToArray())
            {
                if (!behaviour.m_bAwoken && IsRunning(behaviour))
                {
                    behaviour.m_bAwoken = true;
                    behaviour.Call("Awake");
                }
            }
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.gameObject.activeInHierarchy;
        }

        private static void LoadScene(int nBuildIndex)
        {
            foreach (GameObject oObject in m_lObjects.ToArray())
            {
                oObject.DestroyNow();
            }

            m_lCoroutines.Clear();
            m_lDestroyQueue.Clear();

            m_bBuilding = true;
            m_aBuildSettings[nBuildIndex]();
            m_bBuilding = false;

            Wake();
        }

        private static void RunFrame()
        {
            MonoBehaviour[] aBehaviours = m_lBehaviours.ToArray();

            foreach (MonoBehaviour behaviour in aBehaviours)
            {
                if (behaviour.m_bAwoken && !behaviour.m_bStarted && IsRunning(behaviour))
                {
                    behaviour.m_bStarted = true;
                    behaviour.Call("Start");
                }
            }

            foreach (MonoBehaviour behaviour in aBehaviours)
            {
                if (behaviour.m_bStarted && IsRunning(behaviour))
                {
                    behaviour.Call("Update");
                }
            }

            // A coroutine stops once its object is inactive or destroyed.
            KeyValuePair<MonoBehaviour, IEnumerator>[] aCoroutines = m_lCoroutines.ToArray();
            m_lCoroutines.Clear();

            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in aCoroutines)
            {
                if (IsRunning(coroutine.Key) && coroutine.Value.MoveNext())
                {
                    m_lCoroutines.Add(coroutine);
                }
            }

            foreach (Object obj in m_lDestroyQueue.ToArray())
            {
                obj.DestroyNow();
            }

            m_lDestroyQueue.Clear();

            Time.time += Time.deltaTime;
            Input.m_bMouseDown = false;
            Input.m_eKeyDown = KeyCode.None;

            if (SceneManager.m_nPendingScene >= 0)
            {
                int nBuildIndex = SceneManager.m_nPendingScene;
                SceneManager.m_nPendingScene = -1;
                LoadScene(nBuildIndex);
            }
        }

        /// <summary>
        /// What is visible, in hierarchy order: texts, sprites with their positions, and the
        /// interactable buttons, numbered from 1 under their labels.
        /// </summary>
        public static string Render()
        {
            StringBuilder screen = new StringBuilder();
            m_lShownButtons.Clear();

            foreach (GameObject oObject in m_lObjects)
            {
                if (oObject.transform.parent == null)
                {
                    Render(oObject, screen);
                }
            }

            return screen.ToString();
        }

        private static void Render(GameObject oObject, StringBuilder screen)
        {
            if (!oObject.activeSelf)
            {
                return;
            }

            UI.Text text = oObject.GetComponent<UI.Text>();
            UI.Image image = oObject.GetComponent<UI.Image>();
            UI.Button button = oObject.GetComponent<UI.Button>();

            if (image && image.sprite)
            {
                screen.AppendLine(image.sprite.name + " at " + oObject.GetComponent<RectTransform>().anchoredPosition);
            }

            if (button && button.interactable)
            {
                m_lShownButtons.Add(button);
                screen.AppendLine("[" + m_lShownButtons.Count + "] " + (text ? text.text : oObject.name));
            }
            else if (text && text.text != string.Empty)
            {
                screen.AppendLine(text.text);
            }

            foreach (Transform child in oObject.transform.m_lChildren)
            {
                Render(child.gameObject, screen);
            }
        }

        /// <summary>
        /// Presses button N of the last Render, if it is still visible and interactable.
        /// </summary>
        public static bool Press(int nButton)
        {
            if (nButton < 1 || nButton > m_lShownButtons.Count)
            {
                return false;
            }

            UI.Button button = m_lShownButtons[nButton - 1];

            if (!button || !button.interactable || !button.gameObject.activeInHierarchy)
            {
                return false;
            }

            button.onClick.Invoke();
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return 1.0f / 60.0f; }
        }

        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static bool m_bMouseDown = false;
        internal static KeyCode m_eKeyDown = KeyCode.None;

        public static bool GetMouseButtonDown(int nButton)
        {
            return nButton == 0 && m_bMouseDown;
        }

        public static bool GetKeyDown(KeyCode eKey)
        {
            return eKey != KeyCode.None && eKey == m_eKeyDown;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the start reads it and stops.
        /// </summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static int m_nPendingScene = -1;

        /// <summary>
        /// At the end of the frame the current scene is destroyed and this one is built.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            m_nPendingScene = sceneBuildIndex;
        }
    }
}
