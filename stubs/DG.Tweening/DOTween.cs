// Stand-in for DOTween's static API and its settings/control extensions (DG.Tweening; not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public interface IDOTweenInit { IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity); }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();
        sealed class Init_ : IDOTweenInit { public IDOTweenInit SetCapacity(int a, int b) => this; }

        public static float timeScale = 1f;
        public static bool useSafeMode = true;
        public static bool defaultAutoKill = true;
        public static bool defaultRecyclable;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static AutoPlay defaultAutoPlay = AutoPlay.All;
        public static LogBehaviour logBehaviour;

        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) => new Init_();
        public static void SetTweensCapacity(int tweeners, int sequences) { }
        public static int TotalPlayingTweens() => s_Tweens.FindAll(t => t.m_Playing).Count;

        internal static T Register<T>(T t) where T : Tween { s_Tweens.Add(t); return t; }

        // Called by Engine.Step once per frame.
        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in s_Tweens.ToArray())
                if (t.m_Active && t.m_Parent == null) t.Update((t.m_Independent ? unscaledDeltaTime : deltaTime) * t.timeScale * timeScale);
        }
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime) => Update(deltaTime, unscaledDeltaTime);

        public static Sequence Sequence() => Register(new Sequence());
        public static Sequence Sequence(object target) { var s = Sequence(); s.target = target; return s; }

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Register(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<double> To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration) =>
            Register(new TweenerCore<double>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Register(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t), (a, b) => a + b));
        public static TweenerCore<long> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration) =>
            Register(new TweenerCore<long>(getter, setter, endValue, duration, (a, b, t) => (long)Math.Round(a + (b - a) * (double)t), (a, b) => a + b));
        public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            Register(new TweenerCore<Vector2>(getter, setter, endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b));
        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Register(new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b));
        public static TweenerCore<Vector4> To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration) =>
            Register(new TweenerCore<Vector4>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Register(new TweenerCore<Color>(getter, setter, endValue, duration, Color.LerpUnclamped, (a, b) => a + b));
        public static TweenerCore<Quaternion> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration) =>
            Register(new TweenerCore<Quaternion>(getter, setter, endValue, duration, Quaternion.SlerpUnclamped, (a, b) => a * b));
        public static TweenerCore<string> To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration) =>
            Register(new TweenerCore<string>(getter, setter, endValue, duration, (a, b, t) => t >= 1f ? b : (b ?? "").Substring(0, (int)((b ?? "").Length * t))));
        public static TweenerCore<float> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
            To(() => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration);
        public static Tweener Punch(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 direction, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = default;
            var t = To(() => 0f, f =>
            {
                float decay = 1f - f;
                setter(start + direction * (Mathf.Sin(f * Mathf.PI * Math.Max(1, vibrato)) * decay));
            }, 1f, duration);
            t.m_Ease = Ease.Linear;
            t.onStart = () => start = getter();
            t.onComplete += () => setter(start);
            return t;
        }
        public static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato = 10)
        {
            Vector3 start = default;
            var t = To(() => 0f, f =>
            {
                float decay = 1f - f;
                setter(start + Vector3.Scale(strength, new Vector3(Mathf.Sin(f * 37f * vibrato), Mathf.Sin(f * 23f * vibrato), Mathf.Sin(f * 29f * vibrato))) * decay);
            }, 1f, duration);
            t.m_Ease = Ease.Linear;
            t.onStart = () => start = getter();
            t.onComplete += () => setter(start);
            return t;
        }

        static bool Matches(Tween t, object targetOrId) =>
            Equals(t.target, targetOrId) || Equals(t.id, targetOrId) || (targetOrId is string s && t.stringId == s) || (targetOrId is int i && t.intId == i);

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
        public static int CompleteAll(bool withCallbacks = false)
        {
            foreach (var t in s_Tweens.ToArray()) t.Complete(withCallbacks);
            return s_Tweens.Count;
        }
        public static int Pause(object targetOrId) { int n = 0; foreach (var t in s_Tweens) if (Matches(t, targetOrId)) { t.m_Playing = false; n++; } return n; }
        public static int Play(object targetOrId) { int n = 0; foreach (var t in s_Tweens) if (Matches(t, targetOrId) && !t.m_Complete) { t.m_Playing = true; n++; } return n; }
        public static int PauseAll() { foreach (var t in s_Tweens) t.m_Playing = false; return s_Tweens.Count; }
        public static int PlayAll() { foreach (var t in s_Tweens) if (!t.m_Complete) t.m_Playing = true; return s_Tweens.Count; }
        public static int Restart(object targetOrId) { int n = 0; foreach (var t in s_Tweens.ToArray()) if (Matches(t, targetOrId)) { t.Restart(); n++; } return n; }
        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false) =>
            s_Tweens.Exists(t => t.m_Active && Matches(t, targetOrId) && (!alsoCheckIfIsPlaying || t.m_Playing));
        public static List<Tween> TweensByTarget(object target, bool playingOnly = false) =>
            s_Tweens.FindAll(t => t.m_Active && Equals(t.target, target) && (!playingOnly || t.m_Playing));
        public static void Clear(bool destroy = false) => KillAll();
    }

    // Settings (chained while building a tween).
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.m_Ease = ease; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.m_Ease = Ease.Linear; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.m_Delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.m_Loops = loops == 0 ? 1 : loops; RecalcParent(t); return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.m_Loops = loops == 0 ? 1 : loops; t.m_LoopType = loopType; RecalcParent(t); return t; }
        static void RecalcParent(Tween t) { }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_Independent = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween => t;
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween { t.m_Independent = isIndependentUpdate; return t; }
        public static T SetAutoKill<T>(this T t) where T : Tween { t.m_AutoKill = true; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.m_AutoKill = autoKill; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetId<T>(this T t, string id) where T : Tween { t.id = id; t.stringId = id; return t; }
        public static T SetId<T>(this T t, int id) where T : Tween { t.id = id; t.intId = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetRecyclable<T>(this T t, bool recyclable = true) where T : Tween => t;
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween => t;
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween { t.target ??= gameObject; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { t.onPause = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { t.onRewind = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static TweenerCore<T> From<T>(this TweenerCore<T> t) { t.m_IsFrom = true; return t; }
        public static TweenerCore<T> From<T>(this TweenerCore<T> t, bool isRelative) { t.m_IsFrom = true; t.m_Relative = isRelative; return t; }
        public static TweenerCore<T> From<T>(this TweenerCore<T> t, T fromValue, bool setImmediately = true, bool isRelative = false)
        {
            t.m_IsFrom = true; t.m_HasFrom = true; t.m_From = fromValue;
            return t;
        }
        public static T SetRelative<T>(this T t) where T : Tween { if (t is Tweener) SetRel(t, true); return t; }
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { SetRel(t, isRelative); return t; }
        static void SetRel(Tween t, bool v)
        {
            var f = t.GetType().GetField("m_Relative", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            f?.SetValue(t, v);
        }

        public static Sequence Append(this Sequence s, Tween t) { s.Append(t); return s; }
        public static Sequence Prepend(this Sequence s, Tween t) { s.Prepend(t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Join(t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Insert(atPosition, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.AppendInterval(interval); return s; }
        public static Sequence PrependInterval(this Sequence s, float interval) { s.PrependInterval(interval); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.AddCallback(s.Duration, callback); return s; }
        public static Sequence PrependCallback(this Sequence s, TweenCallback callback) { s.AddCallback(0f, callback); return s; }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { s.AddCallback(atPosition, callback); return s; }
    }

    // Control and queries on a tween.
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null) return;
            if (t is Sequence s) { if (complete) t.Complete(true); s.KillChildren(); }
            t.Kill(complete);
        }
        public static void Complete(this Tween t) => t?.Complete(false);
        public static void Complete(this Tween t, bool withCallbacks) => t?.Complete(withCallbacks);
        public static T Play<T>(this T t) where T : Tween { if (t != null && t.m_Active && !t.m_Complete) { t.m_Playing = true; } return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null && t.m_Playing) { t.m_Playing = false; Tween.Fire(t.onPause); } return t; }
        public static void TogglePause(this Tween t) { if (t != null) t.m_Playing = !t.m_Playing && !t.m_Complete; }
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f) { if (t != null && t.m_Active) t.Restart(); }
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.m_Active) return;
            t.Restart();
            t.m_Playing = false;
            Tween.Fire(t.onRewind);
        }
        public static void PlayForward(this Tween t) => t?.Play();
        public static void Goto(this Tween t, float to, bool andPlay = false) => t?.Goto(to, andPlay);
        public static bool IsActive(this Tween t) => t != null && t.m_Active;
        public static bool IsPlaying(this Tween t) => t != null && t.m_Active && t.m_Playing;
        public static bool IsComplete(this Tween t) => t != null && t.m_Complete;
        public static bool IsInitialized(this Tween t) => t != null && t.m_Started;
        public static bool IsBackwards(this Tween t) => t != null && t.isBackwards;
        public static float Duration(this Tween t, bool includeLoops = true) => t == null ? 0f : includeLoops ? t.Total : t.m_Duration;
        public static float Elapsed(this Tween t, bool includeLoops = true) => t == null ? 0f : includeLoops ? t.m_Position : (t.m_Duration > 0f ? t.m_Position % t.m_Duration : 0f);
        public static float ElapsedPercentage(this Tween t, bool includeLoops = true) => t == null || t.m_Duration <= 0f ? 1f : t.Elapsed(includeLoops) / t.Duration(includeLoops);
        public static float Delay(this Tween t) => t?.m_Delay ?? 0f;
        public static int CompletedLoops(this Tween t) => t == null || t.m_Duration <= 0f ? 0 : (int)(t.m_Position / t.m_Duration);
        public static int Loops(this Tween t) => t?.m_Loops ?? 0;
        // Something to yield on in a coroutine until the tween completes or is killed.
        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitWhile(() => t != null && t.m_Active && !t.m_Complete);
        public static CustomYieldInstruction WaitForKill(this Tween t) => new WaitWhile(() => t != null && t.m_Active);
        public static CustomYieldInstruction WaitForStart(this Tween t) => new WaitWhile(() => t != null && t.m_Active && !t.m_Started);
    }
}
