// Stand-in for DOTween's static API and its settings/control extensions (DG.Tweening; not available here).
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
    public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
        Register(new TweenerCore<Vector2>(getter, setter, endValue, duration, Vector2.LerpUnclamped));
    public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
        Register(new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped));
    public static TweenerCore<Quaternion> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration) =>
        Register(new TweenerCore<Quaternion>(getter, setter, endValue, duration, Quaternion.SlerpUnclamped));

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
}

// Settings, chained while building a tween.
public static class TweenSettingsExtensions
{
    public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
    public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_Independent = isIndependentUpdate; return t; }
    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    /// <summary>
    /// Only AppendInterval is given here; DOTween's Sequence also has Append, Join, Insert and
    /// callback steps.
    /// </summary>
    public static Sequence AppendInterval(this Sequence s, float interval) { s.AppendInterval(interval); return s; }
}

// Control and queries on a tween.
public static class TweenExtensions
{
    public static void Kill(this Tween t, bool complete = false) => t?.Kill(complete);
    public static bool IsActive(this Tween t) => t != null && t.m_Active;
    // Something to yield on in a coroutine until the tween completes or is killed.
    public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitWhile(() => t != null && t.m_Active && !t.m_Complete);
}
