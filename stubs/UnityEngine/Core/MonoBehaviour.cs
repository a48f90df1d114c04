// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, its life cycle messages, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_OnEnabled, m_Destroying;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        private MessageTable m_Messages;

        internal MessageTable Messages { get { return m_Messages ?? (m_Messages = MessageTable.Get(GetType())); } }

        /// <summary>Brings the script to its object's state: Awake the first time the object is live, OnEnable / OnDisable
        /// as (live and enabled) changes, and Start queued for the next step point after its first OnEnable.</summary>
        internal void UpdateState()
        {
            if (m_Destroyed) return;
            GameObject go = m_GameObject;
            if (go.m_Live && !m_Awoken && !m_Destroying)
            {
                m_Awoken = true;
                Host.Register(this);
                Host.Call(Messages.Awake, this, null);
                if (m_Destroyed) return;
            }
            bool on = go.m_Live && m_Enabled && m_Awoken && !m_Destroying;
            if (on == m_OnEnabled) return;
            m_OnEnabled = on;
            if (on)
            {
                Host.Call(Messages.OnEnable, this, null);
                if (!m_Started) Host.QueueStart(this);
            }
            else
            {
                Host.Call(Messages.OnDisable, this, null);
            }
        }

        internal void RunStart()
        {
            m_Started = true;
            if (Host.Call(Messages.Start, this, null) is IEnumerator routine) StartCoroutine(routine);
        }

        /// <summary>Destroy of this script: OnDisable if it was enabled, OnDestroy if it was ever awake.</summary>
        internal void DestroyBehaviour()
        {
            if (m_Destroyed) return;
            m_Destroying = true;
            UpdateState();
            StopCoroutinesInternal();
            if (m_Awoken) Host.Call(Messages.OnDestroy, this, null);
            Host.CancelInvokes(this, null);
            m_Destroyed = true;
        }

        // ---- Coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject is null || !m_GameObject.m_Live || m_Destroyed || m_Destroying)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            Host.AddCoroutine(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                if (ReferenceEquals(co.m_Routine, routine)) co.Stop();
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Stop();
        }

        internal void StopCoroutinesInternal()
        {
            if (m_Coroutines.Count == 0) return;
            foreach (Coroutine co in m_Coroutines.ToArray()) co.Stop();
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A rate of zero or less only logs an error and schedules nothing in this stub. Unity
            // throws a UnityException when the repeat rate is not above its small positive
            // minimum.
            if (repeatRate <= 0f) { Debug.LogError("InvokeRepeating: repeat rate must be greater than 0"); return; }
            Host.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName ?? string.Empty); }

    }

    /// <summary>The message methods of a MonoBehaviour class, found once by name (any access, in the class or the
    /// classes it derives from below MonoBehaviour).</summary>
    internal sealed class MessageTable
    {
        private static readonly Dictionary<Type, MessageTable> s_Tables = new Dictionary<Type, MessageTable>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

        internal MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy;
        internal MethodInfo OnApplicationQuit, OnApplicationPause, OnApplicationFocus;

        internal static MessageTable Get(Type type)
        {
            MessageTable table;
            if (s_Tables.TryGetValue(type, out table)) return table;
            table = new MessageTable
            {
                Awake = Find(type, "Awake", 0),
                Start = Find(type, "Start", 0),
                Update = Find(type, "Update", 0),
                LateUpdate = Find(type, "LateUpdate", 0),
                FixedUpdate = Find(type, "FixedUpdate", 0),
                OnEnable = Find(type, "OnEnable", 0),
                OnDisable = Find(type, "OnDisable", 0),
                OnDestroy = Find(type, "OnDestroy", 0),
                OnApplicationQuit = Find(type, "OnApplicationQuit", 0),
                OnApplicationPause = Find(type, "OnApplicationPause", 1),
                OnApplicationFocus = Find(type, "OnApplicationFocus", 1),
            };
            s_Tables[type] = table;
            return table;
        }

        /// <summary>A method of that name taking no argument or one (for SendMessage, Invoke, StartCoroutine by name).</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            MethodInfo m;
            if (s_Messages.TryGetValue((type, name), out m)) return m;
            m = Find(type, name, 0) ?? Find(type, name, 1);
            s_Messages[(type, name)] = m;
            return m;
        }

        private static MethodInfo Find(Type type, string name, int argCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length == argCount) return m;
                }
            }
            return null;
        }
    }
}
