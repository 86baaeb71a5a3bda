// Stand-in for UnityEngine's Coroutine and yield instructions (Unity engine, not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    enum Wait { NextFrame, Seconds, EndOfFrame, Coroutine }

    internal readonly MonoBehaviour m_Owner;
    internal readonly IEnumerator m_Root;
    internal string m_MethodName;
    internal bool m_Done;
    readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
    readonly List<Coroutine> m_Waiters = new List<Coroutine>();
    Wait m_Wait;
    int m_ResumeFrame;
    double m_ResumeTime;

    internal Coroutine(MonoBehaviour owner, IEnumerator root)
    {
        m_Owner = owner;
        m_Root = root;
        m_Stack.Push(root);
    }

    internal bool ReadyToResume(bool endOfFrame)
    {
        switch (m_Wait)
        {
            // End-of-frame waits resume in the second coroutine pass of Engine.Step, after
            // LateUpdate and Invoke calls, with no rendering before it; in Unity this wait ends
            // only after the frame has been rendered.
            case Wait.EndOfFrame: return endOfFrame;
            case Wait.NextFrame: return !endOfFrame && Time.frameCount >= m_ResumeFrame;
            case Wait.Seconds: return !endOfFrame && Time.frameCount >= m_ResumeFrame && Time.s_Time >= m_ResumeTime;
            default: return false;
        }
    }

    internal void Advance()
    {
        while (!m_Done)
        {
            if (m_Stack.Count == 0) { Finish(); return; }
            var top = m_Stack.Peek();
            bool moved;
            try { moved = top.MoveNext(); }
            catch (Exception e) { Finish(); Engine.Report(e); return; }
            if (m_Done) return;
            if (!moved) { m_Stack.Pop(); continue; }
            m_ResumeFrame = Time.frameCount + 1;
            switch (top.Current)
            {
                case null: m_Wait = Wait.NextFrame; return;
                case WaitForSeconds w: m_Wait = Wait.Seconds; m_ResumeTime = Time.s_Time + w.m_Seconds; return;
                case WaitForEndOfFrame _: m_Wait = Wait.EndOfFrame; return;
                case Coroutine c:
                    if (c.m_Done) continue;
                    m_Wait = Wait.Coroutine;
                    c.m_Waiters.Add(this);
                    return;
                case IEnumerator nested: m_Stack.Push(nested); continue;
                default: m_Wait = Wait.NextFrame; return;
            }
        }
    }

    void Finish()
    {
        if (m_Done) return;
        m_Done = true;
        Engine.s_Coroutines.Remove(this);
        var waiters = m_Waiters.ToArray();
        m_Waiters.Clear();
        foreach (var w in waiters)
            if (!w.m_Done && w.m_Wait == Wait.Coroutine) { w.m_Wait = Wait.NextFrame; w.Advance(); }
    }

    internal void Stop()
    {
        m_Stack.Clear();
        Finish();
    }
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float m_Seconds;
    public WaitForSeconds(float seconds) { m_Seconds = seconds; }
}
public sealed class WaitForEndOfFrame : YieldInstruction { }

public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public virtual void Reset() { }
}
public sealed class WaitUntil : CustomYieldInstruction
{
    readonly Func<bool> m_Predicate;
    public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
    public override bool keepWaiting => !m_Predicate();
}
public sealed class WaitWhile : CustomYieldInstruction
{
    readonly Func<bool> m_Predicate;
    public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
    public override bool keepWaiting => m_Predicate();
}
public class WaitForSecondsRealtime : CustomYieldInstruction
{
    double m_End = -1;
    public float waitTime { get; set; }
    public WaitForSecondsRealtime(float time) { waitTime = time; }
    public override bool keepWaiting
    {
        get
        {
            if (m_End < 0) m_End = Time.s_Realtime + waitTime;
            if (Time.s_Realtime < m_End) return true;
            m_End = -1;
            return false;
        }
    }
}
