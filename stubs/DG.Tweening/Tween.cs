// Stand-in for DOTween's tweens and sequences (DG.Tweening; Demigiant's library, not available here):
// they advance with UnityEngine.Engine.Step, set their values by eased interpolation and call back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

/// <summary>
/// Fewer eases than DOTween, which also has Expo, Circ, Elastic, Quint and Flash kinds, among
/// others.
/// </summary>
public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce }
/// <summary>
/// DOTween also has LoopType.Incremental, which this stub lacks.
/// </summary>
public enum LoopType { Restart, Yoyo }
public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

public delegate void TweenCallback();
public delegate T DOGetter<out T>();
public delegate void DOSetter<in T>(T pNewValue);

public abstract class Tween
{
    public object target;
    public object id;
    public float timeScale = 1f;
    public TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill;

    internal float m_Delay, m_Duration, m_ElapsedDelay, m_Position;
    internal int m_Loops = 1, m_LastLoop;
    internal LoopType m_LoopType;
    internal Ease m_Ease = DOTween.defaultEaseType;
    internal bool m_AutoKill = DOTween.defaultAutoKill, m_Independent, m_Playing = true, m_Active = true, m_Started, m_Complete;
    internal Sequence m_Parent;

    internal float Total => m_Loops < 0 ? float.PositiveInfinity : m_Duration * m_Loops;
    internal virtual void Startup() { }
    internal abstract void ApplyAt(float t, int loop);

    internal void Update(float dt)
    {
        if (!m_Active || !m_Playing || m_Complete) return;
        if (target is UnityEngine.Object o && o == null) { Kill(false); return; } // safe mode: target destroyed
        if (m_ElapsedDelay < m_Delay)
        {
            m_ElapsedDelay += dt;
            if (m_ElapsedDelay < m_Delay) return;
            dt = m_ElapsedDelay - m_Delay;
        }
        GotoInternal(m_Position + dt, true);
    }

    // Moves to a position within the loops (delay excluded), sets the values and fires the callbacks.
    internal void GotoInternal(float position, bool fireUpdate)
    {
        if (!m_Active) return;
        if (!m_Started)
        {
            m_Started = true;
            try { Startup(); } catch (Exception e) { Engine.Report(e); Kill(false); return; }
            Fire(onStart);
        }
        float total = Total;
        m_Position = Math.Min(Math.Max(position, 0f), total);
        int loop = 0;
        float pos = m_Position;
        if (m_Duration > 0f)
        {
            loop = (int)(m_Position / m_Duration);
            pos = m_Position - loop * m_Duration;
            if (pos <= 0f && loop > 0) { loop--; pos = m_Duration; }
        }
        else if (m_Loops > 0) loop = m_Loops - 1;
        while (m_LastLoop < loop) { m_LastLoop++; Fire(onStepComplete); (this as Sequence)?.RestartLoop(); }
        float t = m_Duration > 0f ? pos / m_Duration : 1f;
        if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
        try { ApplyAt(t, loop); } catch (Exception e) { Engine.Report(e); Kill(false); return; }
        if (fireUpdate) Fire(onUpdate);
        if (m_Position >= total && !m_Complete)
        {
            m_Complete = true;
            if (m_Parent == null) m_Playing = false;
            Fire(onStepComplete);
            Fire(onComplete);
            if (m_AutoKill && m_Parent == null) Kill(false);
        }
    }

    internal void Kill(bool complete)
    {
        if (!m_Active) return;
        if (complete) Complete(true);
        if (!m_Active) return;
        m_Active = m_Playing = false;
        DOTween.s_Tweens.Remove(this);
        (this as Sequence)?.KillChildren();
        Fire(onKill);
    }

    internal void Complete(bool withCallbacks)
    {
        if (!m_Active || m_Complete || m_Loops < 0) return;
        m_ElapsedDelay = m_Delay;
        var c = onComplete;
        if (!withCallbacks) onComplete = null;
        GotoInternal(Total, false);
        onComplete = c;
    }

    internal static void Fire(TweenCallback cb)
    {
        if (cb == null) return;
        try { cb(); } catch (Exception e) { Engine.Report(e); }
    }
}

public abstract class Tweener : Tween { }

// A tween between two values of T, read through a getter and written through a setter.
public sealed class TweenerCore<T> : Tweener
{
    readonly DOGetter<T> m_Getter;
    readonly DOSetter<T> m_Setter;
    readonly Func<T, T, float, T> m_Lerp;
    public T startValue, endValue;
    internal bool m_IsFrom;
    internal Action<TweenerCore<T>> m_AfterStartup;

    internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
    {
        m_Getter = getter; m_Setter = setter; endValue = end; m_Duration = duration; m_Lerp = lerp;
    }
    internal override void Startup()
    {
        startValue = m_Getter();
        if (m_IsFrom) (startValue, endValue) = (endValue, startValue);
        m_AfterStartup?.Invoke(this);
    }
    internal override void ApplyAt(float t, int loop) => m_Setter(m_Lerp(startValue, endValue, EaseEval.Evaluate(m_Ease, t)));
}

public sealed class Sequence : Tween
{
    readonly List<(float at, Tween tween)> m_Items = new List<(float, Tween)>();
    readonly List<(float at, TweenCallback cb)> m_Callbacks = new List<(float, TweenCallback)>();
    float m_Time = -1f;

    internal Sequence() { m_Ease = Ease.Linear; }
    internal void AppendInterval(float i) => m_Duration += i;

    internal void RestartLoop()
    {
        m_Time = -1f;
        foreach (var (_, t) in m_Items) { t.m_Complete = false; t.m_Position = t.m_ElapsedDelay = 0f; t.m_LastLoop = 0; }
    }
    internal void KillChildren() { foreach (var (_, t) in m_Items) t.Kill(false); }

    internal override void ApplyAt(float t, int loop)
    {
        float time = EaseEval.Evaluate(m_Ease, t) * m_Duration, prev = m_Time;
        m_Time = time;
        foreach (var (at, tw) in m_Items.ToArray())
        {
            float local = time - at - tw.m_Delay;
            if (!tw.m_Active || local < 0f || tw.m_Complete) continue;
            tw.m_ElapsedDelay = tw.m_Delay;
            tw.GotoInternal(local, true);
        }
        foreach (var (at, cb) in m_Callbacks.ToArray())
            if ((at > prev || (prev < 0f && at <= 0f)) && at <= time) Fire(cb);
    }
}

internal static class EaseEval
{
    const float C1 = 1.70158f, C2 = C1 * 1.525f, C3 = C1 + 1f;
    public static float Evaluate(Ease e, float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        switch (e)
        {
            case Ease.Linear: return t;
            case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
            case Ease.InQuad: return t * t;
            case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
            case Ease.InCubic: return t * t * t;
            case Ease.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
            case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            case Ease.InQuart: return t * t * t * t;
            case Ease.OutQuart: return 1f - Mathf.Pow(1f - t, 4f);
            case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 4f) / 2f;
            case Ease.InBack: return C3 * t * t * t - C1 * t * t;
            case Ease.OutBack: return 1f + C3 * Mathf.Pow(t - 1f, 3f) + C1 * Mathf.Pow(t - 1f, 2f);
            case Ease.InOutBack: return t < 0.5f ? Mathf.Pow(2f * t, 2f) * ((C2 + 1f) * 2f * t - C2) / 2f : (Mathf.Pow(2f * t - 2f, 2f) * ((C2 + 1f) * (t * 2f - 2f) + C2) + 2f) / 2f;
            case Ease.InBounce: return 1f - OutBounce(1f - t);
            case Ease.OutBounce: return OutBounce(t);
            case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
            default: return 1f - (1f - t) * (1f - t); // OutQuad, DOTween's default
        }
    }
    static float OutBounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d; return n * t * t + 0.984375f;
    }
}
