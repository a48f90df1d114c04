// Stand-in for the Unity engine (UnityEngine): Animator, its controller and state info; states run on the game clock, nothing is posed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip() { name = string.Empty; }
        public float length { get; set; }
        public WrapMode wrapMode { get; set; } = WrapMode.Default;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class StateMachineBehaviour : ScriptableObject { }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;
        internal float m_Length;
        internal float m_NormalizedTime;

        public int fullPathHash { get { return m_Hash; } }
        public int shortNameHash { get { return m_Hash; } }
        public float length { get { return m_Length; } }
        // Whole loops done plus the fraction of the current one.
        public float normalizedTime { get { return m_NormalizedTime; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash; }
    }

    public class Animator : Behaviour
    {
        private const float EmptyStateLength = 1f;

        private RuntimeAnimatorController m_Controller;
        private float m_Speed = 1f;
        // The state last played, and where it stood (in normalized time) at the game time of the last change.
        [System.NonSerialized] private int m_StateHash;
        [System.NonSerialized] private bool m_HasState;
        [System.NonSerialized] private float m_BaseNormalized;
        [System.NonSerialized] private float m_BaseTime;
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private readonly HashSet<int> m_Triggers = new HashSet<int>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; m_HasState = false; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_BaseNormalized = CurrentNormalized(); m_BaseTime = Time.time; m_Speed = value; }
        }

        // The CRC-32 of the name's UTF-8 bytes, as an int: the same name always gives the same id.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return (int)(crc ^ 0xFFFFFFFFu);
        }

        // The controller's states are its clips, each named after the clip.
        private AnimationClip FindClip(int stateHash)
        {
            if (m_Controller == null || m_Controller.animationClips == null) return null;
            foreach (AnimationClip c in m_Controller.animationClips)
                if (c != null && StringToHash(c.name) == stateHash) return c;
            return null;
        }

        public bool HasState(int layerIndex, int stateID) { return layerIndex == 0 && FindClip(stateID) != null; }

        private float StateLength()
        {
            AnimationClip c = FindClip(m_StateHash);
            return c != null && c.length > 0f ? c.length : EmptyStateLength;
        }

        private float CurrentNormalized()
        {
            if (!m_HasState) return 0f;
            return m_BaseNormalized + (Time.time - m_BaseTime) * m_Speed / StateLength();
        }

        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
        // A normalizedTime of -infinity starts the state from its beginning when it is a new one, and leaves it where it is otherwise.
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            if (float.IsNegativeInfinity(normalizedTime)) normalizedTime = m_HasState && m_StateHash == stateNameHash ? CurrentNormalized() : 0f;
            m_StateHash = stateNameHash;
            m_HasState = true;
            m_BaseNormalized = normalizedTime;
            m_BaseTime = Time.time;
        }

        // No blending is drawn, so a cross-fade switches to the state at once.
        public void CrossFade(int stateNameHash, float transitionDuration) { CrossFade(stateNameHash, transitionDuration, -1, float.NegativeInfinity); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer) { CrossFade(stateNameHash, transitionDuration, layer, float.NegativeInfinity); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer, float normalizedTime) { Play(stateNameHash, layer, normalizedTime); }

        // The state last played, with how far it has run on the game clock at the current speed.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            if (!m_HasState) return info;
            info.m_Hash = m_StateHash;
            info.m_Length = StateLength();
            info.m_NormalizedTime = CurrentNormalized();
            return info;
        }

        public void SetFloat(string name, float value) { m_Floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_Floats[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { float v; return m_Floats.TryGetValue(id, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { m_Ints[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { m_Ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { int v; return m_Ints.TryGetValue(id, out v) ? v : 0; }
        public void SetBool(string name, bool value) { m_Bools[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { m_Bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }
        public void SetTrigger(string name) { m_Triggers.Add(StringToHash(name)); }
        public void SetTrigger(int id) { m_Triggers.Add(id); }
    }
}
