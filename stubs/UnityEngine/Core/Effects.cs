// Stand-in for Unity's particles, legacy animation and audio clips as data holders: a
// ParticleSystem is alive for a short fixed game time after Play (it plays when its object
// becomes active, as with playOnAwake); an Animation plays a clip for the clip's length;
// an AudioClip has a length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public sealed class ParticleSystem : Component
    {
        internal const float AliveSeconds = 1f;

        [SerializeField] private bool m_PlayOnAwake = true;
        [NonSerialized] private bool playing;
        [NonSerialized] private float playStart = float.NegativeInfinity;

        public void Play()
        {
            playing = true;
            playStart = Time.time;
        }

        // Stops emitting; the particles already out live on for the rest of their short life.
        public void Stop()
        {
            playing = false;
        }

        public bool IsAlive()
        {
            return Time.time - playStart < AliveSeconds;
        }

        /// <summary>
        /// With no looping setting, isPlaying turns false AliveSeconds after Play even if Stop is
        /// never called; a looping Unity system stays playing until it is stopped.
        /// </summary>
        public bool isPlaying { get { return playing && IsAlive(); } }

        internal override void OnActivated()
        {
            if (m_PlayOnAwake)
                Play();
        }

        internal override void OnDeactivated()
        {
            playing = false;
            playStart = float.NegativeInfinity;
        }
    }

    public sealed class AnimationClip : Object
    {
        [SerializeField] private float m_Length = 1f;
        [SerializeField] private WrapMode m_WrapMode;

        // Settable by the host (Unity works it out from the curves).
        public float length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }
    }

    public sealed class Animation : Behaviour
    {
        [SerializeField] private AnimationClip m_Clip;
        [SerializeField] private bool m_PlayAutomatically = true;
        [SerializeField] private WrapMode m_WrapMode;
        [SerializeField] private Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        [NonSerialized] private AnimationClip playingClip;
        [NonSerialized] private float playStart;

        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        public bool isPlaying
        {
            get
            {
                if (playingClip == null || !enabled)
                    return false;
                WrapMode mode = playingClip.wrapMode != WrapMode.Default ? playingClip.wrapMode : m_WrapMode;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
                    return true;
                return Time.time - playStart < playingClip.length;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips[newName] = clip;
        }

        public bool Play()
        {
            if (m_Clip == null)
                return false;
            StartClip(m_Clip);
            return true;
        }

        public bool Play(string animation)
        {
            AnimationClip c;
            if (!m_Clips.TryGetValue(animation, out c) || c == null)
            {
                if (m_Clip != null && m_Clip.name == animation)
                    c = m_Clip;
                else
                {
                    Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                    return false;
                }
            }
            StartClip(c);
            return true;
        }

        public void Stop()
        {
            playingClip = null;
        }

        private void StartClip(AnimationClip c)
        {
            playingClip = c;
            playStart = Time.time;
        }

        internal override void OnActivated()
        {
            if (m_PlayAutomatically && enabled)
                Play();
        }
    }

    public sealed class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        private AudioClip()
        {
        }

        public float length { get { return m_Length; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = frequency <= 0 ? 0f : (float)lengthSamples / frequency;
            return clip;
        }
    }
}
