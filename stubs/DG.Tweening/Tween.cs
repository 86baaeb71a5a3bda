// Stand-in for DOTween's core (DG.Tweening; Demigiant's library, not available here): tweens, sequences and
// the manager, advanced by UnityEngine.Engine.Step.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum UpdateType { Normal, Late, Fixed, Manual }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }
    public enum AutoPlay { None, AutoPlaySequences, AutoPlayTweeners, All }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        public object target;
        public object id;
        public string stringId;
        public int intId = -1;
        public float timeScale = 1f;
        public bool isBackwards;
        public TweenCallback onPlay, onPause, onRewind, onUpdate, onStepComplete, onComplete, onKill, onStart;

        internal float m_Delay, m_Duration, m_ElapsedDelay, m_Position;
        internal int m_Loops = 1;
        internal LoopType m_LoopType;
        internal Ease m_Ease = DOTween.defaultEaseType;
        internal bool m_AutoKill = DOTween.defaultAutoKill, m_Independent, m_Playing = true, m_Active = true, m_Started, m_Complete;
        internal Sequence m_Parent;
        int m_LastLoop;

        public bool active => m_Active;
        public float fullPosition { get => m_Position; set => Goto(value, m_Playing); }

        internal float Total => m_Loops < 0 ? float.PositiveInfinity : m_Duration * m_Loops;
        internal virtual void Startup() { }
        internal abstract void ApplyAt(float t, int loop);

        internal void Update(float dt)
        {
            if (!m_Active || !m_Playing || m_Complete) return;
            if (target is UnityEngine.Object o && o == null) { Kill(false); return; }
            if (m_ElapsedDelay < m_Delay)
            {
                m_ElapsedDelay += dt;
                if (m_ElapsedDelay < m_Delay) return;
                dt = m_ElapsedDelay - m_Delay;
            }
            GotoInternal(m_Position + dt, true);
        }

        // Moves to a position (within the loops, delay excluded), applying values and firing callbacks.
        internal void GotoInternal(float position, bool fireUpdate)
        {
            if (!m_Active) return;
            if (!m_Started)
            {
                m_Started = true;
                try { Startup(); } catch (Exception e) { Engine.Report(e); Kill(false); return; }
                Fire(onStart);
                Fire(onPlay);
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
            while (m_LastLoop < loop) { m_LastLoop++; Fire(onStepComplete); if (this is Sequence s0) s0.RestartLoop(); }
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

        internal void Goto(float position, bool andPlay)
        {
            m_ElapsedDelay = m_Delay;
            m_Complete = false;
            GotoInternal(position, false);
            m_Playing = andPlay && !m_Complete;
        }

        internal void Kill(bool complete)
        {
            if (!m_Active) return;
            if (complete) Complete(true);
            if (!m_Active) return;
            m_Active = false;
            m_Playing = false;
            DOTween.s_Tweens.Remove(this);
            Fire(onKill);
        }

        internal void Complete(bool withCallbacks)
        {
            if (!m_Active || m_Complete || m_Loops < 0) return;
            m_ElapsedDelay = m_Delay;
            if (!withCallbacks) { var c = onComplete; onComplete = null; GotoInternal(Total, false); onComplete = c; }
            else GotoInternal(Total, false);
        }

        internal void Restart()
        {
            m_ElapsedDelay = 0f;
            m_Position = 0f;
            m_LastLoop = 0;
            m_Complete = false;
            if (m_Started) GotoInternal(0f, false);
            m_Playing = true;
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); } catch (Exception e) { Engine.Report(e); }
        }
    }

    public abstract class Tweener : Tween { }

    // A tween between two values of T, read and written through a getter and a setter.
    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> m_Getter;
        readonly DOSetter<T> m_Setter;
        readonly Func<T, T, float, T> m_Lerp;
        internal readonly Func<T, T, T> m_Add;
        public T startValue, endValue;
        internal bool m_IsFrom, m_Relative, m_HasFrom;
        internal T m_From;
        internal Action<TweenerCore<T>> m_AfterStartup;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add = null)
        {
            m_Getter = getter; m_Setter = setter; endValue = end; m_Duration = duration; m_Lerp = lerp; m_Add = add;
        }

        internal override void Startup()
        {
            startValue = m_Getter();
            if (m_Relative && m_Add != null) endValue = m_Add(startValue, endValue);
            if (m_IsFrom)
            {
                T from = m_HasFrom ? m_From : endValue;
                endValue = startValue;
                startValue = from;
            }
            m_AfterStartup?.Invoke(this);
        }

        internal override void ApplyAt(float t, int loop)
        {
            T s = startValue, e = endValue;
            if (m_LoopType == LoopType.Incremental && loop > 0 && m_Add != null)
            {
                T d = Diff(endValue, startValue);
                for (int i = 0; i < loop; i++) { s = m_Add(s, d); e = m_Add(e, d); }
            }
            m_Setter(m_Lerp(s, e, EaseEval.Evaluate(m_Ease, t)));
        }
        T Diff(T a, T b)
        {
            object oa = a, ob = b;
            switch (oa)
            {
                case float fa: return (T)(object)(fa - (float)ob);
                case int ia: return (T)(object)(ia - (int)ob);
                case Vector2 va: return (T)(object)(va - (Vector2)ob);
                case Vector3 va: return (T)(object)(va - (Vector3)ob);
                case Vector4 va: return (T)(object)(va - (Vector4)ob);
                case Color ca: return (T)(object)(ca - (Color)ob);
                default: return a;
            }
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> m_Items = new List<(float, Tween)>();
        readonly List<(float at, TweenCallback cb)> m_Callbacks = new List<(float, TweenCallback)>();
        float m_LastStart, m_Time = -1f;

        internal Sequence() { m_Ease = Ease.Linear; }

        internal static float Span(Tween t) => t.m_Delay + t.Total;

        internal void Add(float at, Tween t)
        {
            if (t == null) return;
            DOTween.s_Tweens.Remove(t);
            t.m_Parent = this;
            t.m_AutoKill = false;
            m_Items.Add((at, t));
            m_Duration = Math.Max(m_Duration, at + Span(t));
        }
        internal void Append(Tween t) { m_LastStart = m_Duration; Add(m_Duration, t); }
        internal void Join(Tween t) => Add(m_LastStart, t);
        internal void Insert(float at, Tween t) { m_LastStart = at; Add(at, t); }
        internal void AppendInterval(float i) => m_Duration += i;
        internal void PrependInterval(float i)
        {
            for (int k = 0; k < m_Items.Count; k++) m_Items[k] = (m_Items[k].at + i, m_Items[k].tween);
            for (int k = 0; k < m_Callbacks.Count; k++) m_Callbacks[k] = (m_Callbacks[k].at + i, m_Callbacks[k].cb);
            m_Duration += i;
        }
        internal void Prepend(Tween t)
        {
            PrependInterval(Span(t));
            Add(0f, t);
        }
        internal void AddCallback(float at, TweenCallback cb) { m_Callbacks.Add((at, cb)); m_Duration = Math.Max(m_Duration, at); }
        internal float Duration => m_Duration;

        internal void RestartLoop()
        {
            m_Time = -1f;
            foreach (var (_, t) in m_Items) { t.m_Complete = false; t.m_Position = 0f; t.m_ElapsedDelay = 0f; }
        }

        internal override void ApplyAt(float t, int loop)
        {
            float time = EaseEval.Evaluate(m_Ease, t) * m_Duration;
            float prev = m_Time;
            m_Time = time;
            foreach (var (at, tw) in m_Items.ToArray())
            {
                if (!tw.m_Active) continue;
                float local = time - at - tw.m_Delay;
                if (local < 0f) continue;
                tw.m_ElapsedDelay = tw.m_Delay;
                if (!tw.m_Complete || local < tw.Total) tw.GotoInternal(local, true);
            }
            foreach (var (at, cb) in m_Callbacks.ToArray())
                if ((at > prev || (prev < 0f && at <= 0f)) && at <= time) Fire(cb);
        }

        internal void KillChildren()
        {
            foreach (var (_, t) in m_Items) t.Kill(false);
        }
    }

    internal static class EaseEval
    {
        const float C1 = 1.70158f, C2 = C1 * 1.525f, C3 = C1 + 1f;
        public static float Evaluate(Ease e, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            const float PI = Mathf.PI;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - Mathf.Pow(1f - t, 4f);
                case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 4f) / 2f;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1f - Mathf.Pow(1f - t, 5f);
                case Ease.InOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 5f) / 2f;
                case Ease.InExpo: return Mathf.Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return 1f - Mathf.Pow(2f, -10f * t);
                case Ease.InOutExpo: return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - Mathf.Sqrt(1f - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc: return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(-2f * t + 2f, 2f)) + 1f) / 2f;
                case Ease.InBack: return C3 * t * t * t - C1 * t * t;
                case Ease.OutBack: return 1f + C3 * Mathf.Pow(t - 1f, 3f) + C1 * Mathf.Pow(t - 1f, 2f);
                case Ease.InOutBack: return t < 0.5f ? Mathf.Pow(2f * t, 2f) * ((C2 + 1f) * 2f * t - C2) / 2f : (Mathf.Pow(2f * t - 2f, 2f) * ((C2 + 1f) * (t * 2f - 2f) + C2) + 2f) / 2f;
                case Ease.InElastic: return -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * (2f * PI / 3f));
                case Ease.OutElastic: return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * PI / 3f)) + 1f;
                case Ease.InOutElastic:
                    return t < 0.5f ? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * (2f * PI / 4.5f))) / 2f
                                    : Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * (2f * PI / 4.5f)) / 2f + 1f;
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default: return t;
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
}

namespace DG.Tweening.Core
{
    // DOTween exposes its generic tweener under this namespace; the stand-in's lives in DG.Tweening.
    public static class DOTweenSettings { }
}

namespace DG.DOTweenPro.Core
{
    // DOTween Pro's core namespace; nothing in it is used here beyond the namespace itself.
    public enum TargetType { Unset, Camera, CanvasGroup, Image, Light, RectTransform, Renderer, SpriteRenderer, Rigidbody, Rigidbody2D, Text, Transform, tk2dBaseSprite, tk2dTextMesh, TextMeshPro, TextMeshProUGUI }
}
