// Stand-in for the Unity engine (UnityEngine): the player loop that the host (the console player, the tests) drives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene and the frame loop. One RunFrame is, in Unity's order: the fixed steps that are due (pending Start,
    /// FixedUpdate), pending Start, Update, Invoke, the coroutines waiting on a frame,
    /// seconds, an instruction or an operation, pending Start, LateUpdate, the Destroys that are due, WaitForEndOfFrame
    /// coroutines, then time advances by FrameStep (game time by FrameStep times Time.timeScale).
    /// </summary>
    public static class Host
    {
        internal enum Phase { Fixed, Update, EndOfFrame }

        private sealed class InvokeEntry
        {
            internal MonoBehaviour target;
            internal string method;
            internal float time;
            internal float rate;
        }

        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        internal static bool s_InEndOfFrame;
        private static bool s_InFrame;
        private static float s_FrameStep = 1f / 30f;

        /// <summary>Seconds of real time per frame (default 1/30).</summary>
        public static float FrameStep
        {
            get { return s_FrameStep; }
            set
            {
                if (value <= 0f) throw new ArgumentOutOfRangeException(nameof(value));
                s_FrameStep = value;
                if (Time.s_FrameCount == 0) Time.Reset(value);
            }
        }

        /// <summary>The root GameObjects of the scene, in scene order.</summary>
        public static IReadOnlyList<GameObject> Roots { get { return s_Roots.ToArray(); } }

        public static void RunFrame()
        {
            if (s_InFrame) throw new InvalidOperationException("Host.RunFrame called inside a frame");
            s_InFrame = true;
            try
            {
                int steps = 0;
                while (Time.s_FixedTime <= Time.s_Time + 1e-6f)
                {
                    // At most ten fixed steps run in one frame, after which the fixed clock jumps
                    // to one step past the current time. Unity instead bounds this catch-up with
                    // Time.maximumDeltaTime, not with a fixed count of steps.
                    if (steps++ == 10)
                    {
                        Time.s_FixedTime = Time.s_Time + Time.fixedDeltaTime;
                        break;
                    }
                    RunStarts();
                    Time.s_InFixedStep = true;
                    try { CallAll(Phase.Fixed, false); }
                    finally { Time.s_InFixedStep = false; }
                    Time.s_FixedTime += Time.fixedDeltaTime;
                }
                RunStarts();
                CallAll(Phase.Update, false);
                RunInvokes();
                Resume(Phase.Update);
                RunStarts();
                CallAll(Phase.Update, true);
                ProcessDestroys();
                s_InEndOfFrame = true;
                try { Resume(Phase.EndOfFrame); }
                finally { s_InEndOfFrame = false; }
                ProcessDestroys();
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
            }
            finally { s_InFrame = false; }
            // Each frame moves the clocks forward by exactly FrameStep, however much real time
            // passed. In Unity, deltaTime is measured from the wall clock between frames.
            Time.Advance(s_FrameStep);
        }

        /// <summary>Runs frames for that many seconds of real time (FrameStep each).</summary>
        public static void RunFor(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / s_FrameStep - 1e-3);
            for (int i = 0; i < frames; i++) RunFrame();
        }

        /// <summary>Destroys every object of the scene (kept ones too) and starts time again from 0.</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray()) root.DestroyTree();
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Time.Reset(s_FrameStep);
        }

        /// <summary>OnApplicationQuit to every script of the live objects (the host calls it when the player quits).</summary>
        public static void ApplicationQuit() { SendApplicationMessage(t => t.OnApplicationQuit, null); }

        public static void ApplicationPause(bool paused) { SendApplicationMessage(t => t.OnApplicationPause, new object[] { paused }); }

        public static void ApplicationFocus(bool focused) { SendApplicationMessage(t => t.OnApplicationFocus, new object[] { focused }); }

        private static void SendApplicationMessage(Func<MessageTable, MethodInfo> message, object[] args)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_GameObject.m_Live) continue;
                MethodInfo m = message(mb.Messages);
                if (m != null) Call(m, mb, args);
            }
        }

        /// <summary>A scene load: every root object that DontDestroyOnLoad does not keep is destroyed now.</summary>
        internal static void DestroySceneObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (!root.m_KeepOnLoad) root.DestroyTree();
            }
        }

        // ---- The scene ----

        internal static void AddRoot(GameObject go)
        {
            if (go.m_IsAsset) return;
            foreach (GameObject g in s_Roots) if (ReferenceEquals(g, go)) return;
            s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) { s_Roots.RemoveAll(g => ReferenceEquals(g, go)); }

        internal static GameObject[] RootList { get { return s_Roots.ToArray(); } }

        /// <summary>Every live (active, in the scene) object, roots in order, each followed by its children.</summary>
        internal static IEnumerable<GameObject> AllLiveObjects()
        {
            Stack<Transform> stack = new Stack<Transform>();
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (!root.m_Live) continue;
                stack.Push(root.m_Transform);
                while (stack.Count > 0)
                {
                    Transform t = stack.Pop();
                    if (!t.m_GameObject.m_Live) continue;
                    yield return t.m_GameObject;
                    for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
                }
            }
        }

        // ---- Scripts ----

        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static void QueueStart(MonoBehaviour mb) { s_PendingStart.Add(mb); }

        private static void RunStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                MonoBehaviour[] due = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in due)
                {
                    if (!mb.m_Started && !mb.m_Destroyed && mb.m_OnEnabled) mb.RunStart();
                }
            }
        }

        private static void CallAll(Phase phase, bool late)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_OnEnabled || !mb.m_Started || mb.m_Destroyed) continue;
                MessageTable t = mb.Messages;
                MethodInfo m = phase == Phase.Fixed ? t.FixedUpdate : late ? t.LateUpdate : t.Update;
                if (m != null) Call(m, mb, null);
            }
        }

        /// <summary>Calls a script's method as Unity does: an exception is logged and the frame goes on.</summary>
        internal static object Call(MethodInfo m, object target, object[] args)
        {
            if (m == null) return null;
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        // ---- Coroutines ----

        internal static void AddCoroutine(Coroutine co) { s_Coroutines.Add(co); }

        private static void Resume(Phase phase)
        {
            if (s_Coroutines.Count == 0) return;
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.IsDue(phase)) co.Step();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            if (target.m_Destroyed) return;
            s_Invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + delay, rate = rate });
        }

        /// <summary>Cancels the target's invokes of that method (null: all of them).</summary>
        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(e => ReferenceEquals(e.target, target) && (method == null || e.method == method));
        }

        private static void RunInvokes()
        {
            if (s_Invokes.Count == 0) return;
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                for (int n = 0; n < 100 && e.time <= Time.s_Time + 1e-4f && s_Invokes.Contains(e); n++)
                {
                    if (e.target.m_Destroyed) { s_Invokes.Remove(e); break; }
                    if (e.rate > 0f) e.time += e.rate;
                    else s_Invokes.Remove(e);
                    MethodInfo m = MessageTable.FindMessage(e.target.GetType(), e.method);
                    if (m == null || m.GetParameters().Length != 0)
                    {
                        Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                        s_Invokes.Remove(e);
                        break;
                    }
                    Call(m, e.target, null);
                }
            }
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void ProcessDestroys()
        {
            if (s_Destroys.Count == 0) return;
            List<Object> due = new List<Object>();
            s_Destroys.RemoveAll(e =>
            {
                if (e.Value > Time.s_Time + 1e-4f) return false;
                due.Add(e.Key);
                return true;
            });
            foreach (Object o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) mb.DestroyBehaviour();
                if (c.m_GameObject is not null) c.m_GameObject.RemoveComponent(c);
                c.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }
    }
}
