// Stand-in for the Unity engine (UnityEngine): the legacy Animation component, AnimationState, WrapMode, AnimationCurve and Keyframe; clips run on the game clock, nothing is posed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
    }

    public class AnimationState
    {
        private float m_BaseTime;
        private float m_BaseClock;
        private bool m_Playing;

        internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; wrapMode = clip != null ? clip.wrapMode : WrapMode.Default; }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float speed
        {
            get { return m_Speed; }
            set { Rebase(); m_Speed = value; }
        }
        private float m_Speed = 1f;

        // Seconds into the clip on the game clock.
        public float time
        {
            get { return m_Playing ? m_BaseTime + (Time.time - m_BaseClock) * m_Speed : m_BaseTime; }
            set { m_BaseTime = value; m_BaseClock = Time.time; }
        }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        // A looping state plays until stopped; any other stops at the end of its clip.
        internal bool playing { get { return m_Playing && (wrapMode == WrapMode.Loop || time < length); } }

        // A state that ran to its end starts again; otherwise it goes on from where it stands.
        internal void Start() { m_BaseTime = m_Playing && !playing ? 0f : time; m_BaseClock = Time.time; m_Playing = true; }
        internal void Stop() { m_Playing = false; m_BaseTime = 0f; }
        private void Rebase() { m_BaseTime = time; m_BaseClock = Time.time; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        // The clips and their state names are what a copy of the component keeps; the states are rebuilt from them.
        private List<AnimationClip> m_Clips = new List<AnimationClip>();
        private List<string> m_ClipNames = new List<string>();
        private WrapMode m_WrapMode = WrapMode.Default;
        private AnimationClip m_Clip;
        [System.NonSerialized] private List<AnimationState> m_StateList;

        private List<AnimationState> m_States
        {
            get
            {
                if (m_StateList == null || m_StateList.Count != m_Clips.Count)
                {
                    m_StateList = new List<AnimationState>();
                    for (int i = 0; i < m_Clips.Count; i++)
                    {
                        AnimationState s = new AnimationState(m_Clips[i], m_ClipNames[i]);
                        if (m_WrapMode != WrapMode.Default) s.wrapMode = m_WrapMode;
                        m_StateList.Add(s);
                    }
                }
                return m_StateList;
            }
        }

        // The default clip, played by Play().
        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; if (value != null && Find(value.name) == null) AddClip(value, value.name); }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; foreach (AnimationState s in m_States) s.wrapMode = value; }
        }

        // The state of that name, or null.
        public AnimationState this[string name] { get { return Find(name); } }

        private AnimationState Find(string name)
        {
            foreach (AnimationState s in m_States) if (s.name == name) return s;
            return null;
        }

        // Adds the clip as a state of that name, replacing a state of the same name.
        public void AddClip(AnimationClip clip, string newName)
        {
            List<AnimationState> states = m_States;
            int i = m_ClipNames.IndexOf(newName);
            if (i >= 0)
            {
                m_Clips.RemoveAt(i); m_ClipNames.RemoveAt(i); states.RemoveAt(i);
            }
            AnimationState s = new AnimationState(clip, newName);
            if (m_WrapMode != WrapMode.Default) s.wrapMode = m_WrapMode;
            m_Clips.Add(clip); m_ClipNames.Add(newName); states.Add(s);
        }

        public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.clip : null; }
        public int GetClipCount() { return m_Clips.Count; }

        public bool isPlaying { get { foreach (AnimationState s in m_States) if (s.playing) return true; return false; } }
        public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.playing; }

        // Plays the default clip; false when there is none.
        public bool Play() { return m_Clip != null && Play(m_Clip.name); }
        // Stops the other states and plays this one; false when there is no such state.
        public bool Play(string animation)
        {
            AnimationState s = Find(animation);
            if (s == null) return false;
            foreach (AnimationState o in m_States) if (o != s) o.Stop();
            s.Start();
            return true;
        }
        // No blending is drawn: the cross-fade plays the state at once.
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public void Stop() { foreach (AnimationState s in m_States) s.Stop(); }
        public void Stop(string name) { AnimationState s = Find(name); if (s != null) s.Stop(); }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States).GetEnumerator(); }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    // Keys sorted by time; between two keys the value follows a cubic Hermite curve of their tangents; outside, the end keys' values.
    public class AnimationCurve
    {
        private readonly List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys) { if (keys != null) foreach (Keyframe k in keys) AddKey(k); }

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set { m_Keys.Clear(); if (value != null) foreach (Keyframe k in value) AddKey(k); }
        }
        public int length { get { return m_Keys.Count; } }
        public Keyframe this[int index] { get { return m_Keys[index]; } }

        // The new key's index, or -1 when a key already sits at that time.
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
            if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
            m_Keys.Insert(i, key);
            return i;
        }
        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public void RemoveKey(int index) { m_Keys.RemoveAt(index); }

        // Sets the key's tangents so the curve passes through it smoothly: the slope between its neighbours, scaled by weight.
        public void SmoothTangents(int index, float weight)
        {
            if (index < 0 || index >= m_Keys.Count) return;
            Keyframe k = m_Keys[index];
            Keyframe a = m_Keys[index > 0 ? index - 1 : index], b = m_Keys[index < m_Keys.Count - 1 ? index + 1 : index];
            float slope = b.time != a.time ? (b.value - a.value) / (b.time - a.time) : 0f;
            k.inTangent = k.outTangent = slope * weight;
            m_Keys[index] = k;
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            Keyframe last = m_Keys[m_Keys.Count - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            float t = (time - k0.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * dt * k0.outTangent
                 + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * dt * k1.inTangent;
        }
    }
}
