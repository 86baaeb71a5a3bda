// Stand-in for DOTween's static API and its settings/control extensions (DG.Tweening; not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public static class DOTween
{
    internal static readonly List<Tween> s_Tweens = new List<Tween>();

    public static float timeScale = 1f;
    public static bool defaultAutoKill = true;
    public static Ease defaultEaseType = Ease.OutQuad;

    internal static TweenerCore<T> Register<T>(TweenerCore<T> t) { s_Tweens.Add(t); return t; }

    // Called by Engine.Step once per frame, after Update.
    internal static void Update(float deltaTime, float unscaledDeltaTime)
    {
        foreach (var t in s_Tweens.ToArray())
            if (t.m_Active && t.m_Parent == null) t.Update((t.m_Independent ? unscaledDeltaTime : deltaTime) * t.timeScale * timeScale);
    }

    public static Sequence Sequence() { var s = new Sequence(); s_Tweens.Add(s); return s; }

    public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
        Register(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
    public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
        Register(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t)));
    public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
        Register(new TweenerCore<Vector2>(getter, setter, endValue, duration, Vector2.LerpUnclamped));
    public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
        Register(new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped));
    public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
        Register(new TweenerCore<Color>(getter, setter, endValue, duration, Color.LerpUnclamped));
    public static TweenerCore<Quaternion> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration) =>
        Register(new TweenerCore<Quaternion>(getter, setter, endValue, duration, Quaternion.SlerpUnclamped));
    public static TweenerCore<float> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
        To(() => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration);

    // A decaying oscillation around the start value along `direction`, ending back at the start.
    public static Tweener Punch(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 direction, float duration, int vibrato = 10, float elasticity = 1f)
    {
        Vector3 start = default;
        var t = To(() => 0f, f => setter(start + direction * (Mathf.Sin(f * Mathf.PI * (Math.Max(1, vibrato) + 0.5f)) * (1f - f))), 1f, duration);
        t.m_Ease = Ease.Linear;
        t.m_AfterStartup = _ => start = getter();
        return t;
    }

    static bool Matches(Tween t, object targetOrId) => Equals(t.target, targetOrId) || Equals(t.id, targetOrId);

    public static int Kill(object targetOrId, bool complete = false)
    {
        int n = 0;
        foreach (var t in s_Tweens.ToArray()) if (t.m_Active && Matches(t, targetOrId)) { t.Kill(complete); n++; }
        return n;
    }
    public static int KillAll(bool complete = false)
    {
        var all = s_Tweens.ToArray();
        foreach (var t in all) t.Kill(complete);
        s_Tweens.Clear();
        return all.Length;
    }
    public static int Complete(object targetOrId, bool withCallbacks = false)
    {
        int n = 0;
        foreach (var t in s_Tweens.ToArray()) if (t.m_Active && Matches(t, targetOrId)) { t.Complete(withCallbacks); n++; }
        return n;
    }
    public static bool IsTweening(object targetOrId) => s_Tweens.Exists(t => t.m_Active && Matches(t, targetOrId));
}

// Settings, chained while building a tween.
public static class TweenSettingsExtensions
{
    public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
    public static T SetDelay<T>(this T t, float delay) where T : Tween { t.m_Delay = delay; return t; }
    public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.m_Loops = loops == 0 ? 1 : loops; t.m_LoopType = loopType; return t; }
    public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_Independent = isIndependentUpdate; return t; }
    public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { t.m_AutoKill = autoKill; return t; }
    public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
    public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
    public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
    public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    public static TweenerCore<T> From<T>(this TweenerCore<T> t) { t.m_IsFrom = true; return t; }

    public static Sequence Append(this Sequence s, Tween t) { s.Append(t); return s; }
    public static Sequence Join(this Sequence s, Tween t) { s.Join(t); return s; }
    public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Insert(atPosition, t); return s; }
    public static Sequence AppendInterval(this Sequence s, float interval) { s.AppendInterval(interval); return s; }
    public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.AddCallback(s.Duration, callback); return s; }
    public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { s.AddCallback(atPosition, callback); return s; }
}

// Control and queries on a tween.
public static class TweenExtensions
{
    public static void Kill(this Tween t, bool complete = false) => t?.Kill(complete);
    public static void Complete(this Tween t, bool withCallbacks = false) => t?.Complete(withCallbacks);
    public static T Play<T>(this T t) where T : Tween { if (t != null && t.m_Active && !t.m_Complete) t.m_Playing = true; return t; }
    public static T Pause<T>(this T t) where T : Tween { if (t != null) t.m_Playing = false; return t; }
    public static void Restart(this Tween t) { if (t != null && t.m_Active) t.Restart(); }
    public static bool IsActive(this Tween t) => t != null && t.m_Active;
    public static bool IsPlaying(this Tween t) => t != null && t.m_Active && t.m_Playing;
    public static bool IsComplete(this Tween t) => t != null && t.m_Complete;
    public static float Duration(this Tween t, bool includeLoops = true) => t == null ? 0f : includeLoops ? t.Total : t.m_Duration;
    public static float Elapsed(this Tween t, bool includeLoops = true) => t == null ? 0f : t.m_Position;
    // Something to yield on in a coroutine until the tween completes or is killed.
    public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitWhile(() => t != null && t.m_Active && !t.m_Complete);
}
