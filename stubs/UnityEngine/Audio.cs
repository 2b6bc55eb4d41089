// Stand-in for the Unity engine's sound device: playing a source writes a sound line with its name
// to standard output, and the source counts as playing for its length in game time.
using System;

namespace UnityEngine
{
    public class AudioSource : Component
    {
        /// <summary>
        /// Seconds of game time that a Play lasts.
        /// </summary>
        public float length = 1.0f;

        private float m_fEndTime = float.NegativeInfinity;

        public bool isPlaying
        {
            get { return Time.time < m_fEndTime; }
        }

        public void Play()
        {
            Console.WriteLine("[sound] " + gameObject.name);
            m_fEndTime = Time.time + length;
        }

        public void Stop()
        {
            m_fEndTime = float.NegativeInfinity;
        }
    }
}
