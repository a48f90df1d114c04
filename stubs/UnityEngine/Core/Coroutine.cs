// Stand-in for the Unity engine (UnityEngine): coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Something a coroutine can yield. A subclass that waits for something else overrides KeepWaiting,
    /// which the coroutine asks after Update each frame.</summary>
    public class YieldInstruction
    {
        internal virtual bool KeepWaiting { get { return false; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine; yielding it waits until it is finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Running, Frame, Seconds, EndOfFrame, Instruction, Coroutine }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private List<Coroutine> m_Waiters;
        internal bool m_Done;
        private bool m_Running;
        internal Wait m_Wait;
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
        internal YieldInstruction m_Instruction;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal override bool KeepWaiting { get { return !m_Done; } }

        /// <summary>True when the coroutine is due at this step point of the frame.</summary>
        internal bool IsDue(Host.Phase phase)
        {
            if (m_Done || m_Running) return false;
            switch (m_Wait)
            {
                case Wait.EndOfFrame: return phase == Host.Phase.EndOfFrame && Time.s_FrameCount >= m_ResumeFrame;
                case Wait.Frame: return phase == Host.Phase.Update && Time.s_FrameCount >= m_ResumeFrame;
                case Wait.Seconds: return phase == Host.Phase.Update && Time.s_FrameCount >= m_ResumeFrame && Time.time >= m_ResumeTime - 1e-4f;
                case Wait.Instruction: return phase == Host.Phase.Update && Time.s_FrameCount >= m_ResumeFrame && !m_Instruction.KeepWaiting;
                default: return false;
            }
        }

        /// <summary>Runs the coroutine to its next wait (a nested IEnumerator runs first, to its end).</summary>
        internal void Step()
        {
            if (m_Done || m_Running) return;
            m_Running = true;
            try
            {
                while (!m_Done)
                {
                    IEnumerator top = m_Stack.Peek();
                    bool more;
                    try { more = top.MoveNext(); }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        Finish();
                        return;
                    }
                    if (m_Done) return;
                    if (!more)
                    {
                        m_Stack.Pop();
                        if (m_Stack.Count == 0) { Finish(); return; }
                        continue;
                    }
                    if (SetWait(top.Current)) return;
                }
            }
            finally { m_Running = false; }
        }

        /// <summary>Sets what the coroutine waits on; false when it goes on at once.</summary>
        private bool SetWait(object yielded)
        {
            m_Instruction = null;
            m_ResumeFrame = Time.s_FrameCount + 1;
            if (yielded is Coroutine co)
            {
                if (co.m_Done) return false;
                m_Wait = Wait.Coroutine;
                (co.m_Waiters ?? (co.m_Waiters = new List<Coroutine>())).Add(this);
                return true;
            }
            if (yielded is WaitForSeconds ws)
            {
                m_Wait = Wait.Seconds;
                m_ResumeTime = Time.time + ws.m_Seconds;
                return true;
            }
            if (yielded is WaitForEndOfFrame)
            {
                m_Wait = Wait.EndOfFrame;
                if (!Host.s_InEndOfFrame) m_ResumeFrame = Time.s_FrameCount;
                return true;
            }
            if (yielded is YieldInstruction yi)
            {
                m_Wait = Wait.Instruction;
                m_Instruction = yi;
                return true;
            }
            if (yielded is IEnumerator nested && !m_Stack.Contains(nested))
            {
                m_Stack.Push(nested);
                return false;
            }
            m_Wait = Wait.Frame;
            return true;
        }

        internal void Stop()
        {
            if (m_Done) return;
            Finish();
        }

        private void Finish()
        {
            m_Done = true;
            m_Stack.Clear();
            m_Owner.m_Coroutines.Remove(this);
            if (m_Waiters == null) return;
            List<Coroutine> waiters = m_Waiters;
            m_Waiters = null;
            foreach (Coroutine w in waiters)
            {
                if (!w.m_Done && w.m_Wait == Wait.Coroutine) w.Step();
            }
        }
    }
}
