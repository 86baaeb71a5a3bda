// Stand-in for DOTween's shortcut extensions (DG.Tweening ShortcutExtensions and its UI/TextMesh Pro modules;
// not available here): each builds a DOTween.To on the member it animates, with the object as target.
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static T Tgt<T>(T t, object target) where T : Tween { t.target = target; return t; }

        // Transform
        public static TweenerCore<Vector3> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.position, v => t.position = v, endValue, duration), t);
        public static TweenerCore<float> DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.position.x, x => { var p = t.position; p.x = x; t.position = p; }, endValue, duration), t);
        public static TweenerCore<float> DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, endValue, duration), t);
        public static TweenerCore<float> DOMoveZ(this Transform t, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.position.z, z => { var p = t.position; p.z = z; t.position = p; }, endValue, duration), t);
        public static TweenerCore<Vector3> DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.localPosition, v => t.localPosition = v, endValue, duration), t);
        public static TweenerCore<float> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration), t);
        public static TweenerCore<float> DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration), t);
        public static TweenerCore<float> DOLocalMoveZ(this Transform t, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.localPosition.z, z => { var p = t.localPosition; p.z = z; t.localPosition = p; }, endValue, duration), t);
        public static TweenerCore<Vector3> DOScale(this Transform t, Vector3 endValue, float duration) => Tgt(DOTween.To(() => t.localScale, v => t.localScale = v, endValue, duration), t);
        public static TweenerCore<Vector3> DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<float> DOScaleX(this Transform t, float endValue, float duration) => Tgt(DOTween.To(() => t.localScale.x, x => { var s = t.localScale; s.x = x; t.localScale = s; }, endValue, duration), t);
        public static TweenerCore<float> DOScaleY(this Transform t, float endValue, float duration) => Tgt(DOTween.To(() => t.localScale.y, y => { var s = t.localScale; s.y = y; t.localScale = s; }, endValue, duration), t);
        public static TweenerCore<Quaternion> DORotateQuaternion(this Transform t, Quaternion endValue, float duration) => Tgt(DOTween.To(() => t.rotation, q => t.rotation = q, endValue, duration), t);
        public static TweenerCore<Quaternion> DOLocalRotateQuaternion(this Transform t, Quaternion endValue, float duration) => Tgt(DOTween.To(() => t.localRotation, q => t.localRotation = q, endValue, duration), t);
        public static TweenerCore<Vector3> DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Tgt(EulerTween(() => t.eulerAngles, q => t.rotation = q, endValue, duration, mode), t);
        public static TweenerCore<Vector3> DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Tgt(EulerTween(() => t.localEulerAngles, q => t.localRotation = q, endValue, duration, mode), t);
        public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null) =>
            Tgt(DOTween.To(() => t.rotation, q => t.rotation = q, Quaternion.LookRotation(towards - t.position, up ?? Vector3.up), duration), t);
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) => Tgt(DOTween.Punch(() => t.localScale, v => t.localScale = v, punch, duration, vibrato, elasticity), t);
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) => Tgt(DOTween.Punch(() => t.localPosition, v => t.localPosition = v, punch, duration, vibrato, elasticity), t);
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) => Tgt(DOTween.Punch(() => t.localEulerAngles, v => t.localEulerAngles = v, punch, duration, vibrato, elasticity), t);
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) => Tgt(DOTween.Shake(() => t.localPosition, v => t.localPosition = v, duration, Vector3.one * strength, vibrato), t);
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) => Tgt(DOTween.Shake(() => t.localEulerAngles, v => t.localEulerAngles = v, duration, Vector3.one * strength, vibrato), t);
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) => Tgt(DOTween.Shake(() => t.localScale, v => t.localScale = v, duration, Vector3.one * strength, vibrato), t);

        // Tweens euler angles as Unity/DOTween do: the shortest way unless FastBeyond360 or an additive mode.
        static TweenerCore<Vector3> EulerTween(DOGetter<Vector3> get, System.Action<Quaternion> set, Vector3 end, float duration, RotateMode mode)
        {
            var core = DOTween.To(get, v => set(Quaternion.Euler(v)), end, duration);
            core.m_AfterStartup = c =>
            {
                Vector3 s = c.startValue, e = mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd ? s + end : c.endValue;
                if (mode == RotateMode.Fast) for (int i = 0; i < 3; i++) e[i] = s[i] + Mathf.DeltaAngle(s[i], e[i]);
                c.endValue = e;
            };
            return core;
        }

        // Rigidbody
        public static TweenerCore<Vector3> DOMove(this Rigidbody r, Vector3 endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => r.position, r.MovePosition, endValue, duration), r);
        public static TweenerCore<float> DOMoveX(this Rigidbody r, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => r.position.x, x => { var p = r.position; p.x = x; r.MovePosition(p); }, endValue, duration), r);
        public static TweenerCore<float> DOMoveY(this Rigidbody r, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => r.position.y, y => { var p = r.position; p.y = y; r.MovePosition(p); }, endValue, duration), r);
        public static TweenerCore<float> DOMoveZ(this Rigidbody r, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => r.position.z, z => { var p = r.position; p.z = z; r.MovePosition(p); }, endValue, duration), r);
        public static TweenerCore<Quaternion> DORotate(this Rigidbody r, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Tgt(DOTween.To(() => r.rotation, r.MoveRotation, Quaternion.Euler(endValue), duration), r);

        // Materials and renderers
        public static TweenerCore<Color> DOColor(this Material m, Color endValue, float duration) => Tgt(DOTween.To(() => m.color, c => m.color = c, endValue, duration), m);
        public static TweenerCore<Color> DOColor(this Material m, Color endValue, string property, float duration) => Tgt(DOTween.To(() => m.GetColor(property), c => m.SetColor(property, c), endValue, duration), m);
        public static TweenerCore<float> DOFade(this Material m, float endValue, float duration) => Tgt(DOTween.ToAlpha(() => m.color, c => m.color = c, endValue, duration), m);
        public static TweenerCore<float> DOFloat(this Material m, float endValue, string property, float duration) => Tgt(DOTween.To(() => m.GetFloat(property), f => m.SetFloat(property, f), endValue, duration), m);
        public static TweenerCore<Color> DOColor(this SpriteRenderer s, Color endValue, float duration) => Tgt(DOTween.To(() => s.color, c => s.color = c, endValue, duration), s);
        public static TweenerCore<float> DOFade(this SpriteRenderer s, float endValue, float duration) => Tgt(DOTween.ToAlpha(() => s.color, c => s.color = c, endValue, duration), s);
        public static TweenerCore<float> DOFieldOfView(this Camera c, float endValue, float duration) => Tgt(DOTween.To(() => c.fieldOfView, f => c.fieldOfView = f, endValue, duration), c);

        // UI
        public static TweenerCore<float> DOFade(this CanvasGroup g, float endValue, float duration) => Tgt(DOTween.To(() => g.alpha, a => g.alpha = a, endValue, duration), g);
        public static TweenerCore<float> DOFade(this Graphic g, float endValue, float duration) => Tgt(DOTween.ToAlpha(() => g.color, c => g.color = c, endValue, duration), g);
        public static TweenerCore<Color> DOColor(this Graphic g, Color endValue, float duration) => Tgt(DOTween.To(() => g.color, c => g.color = c, endValue, duration), g);
        public static TweenerCore<float> DOFade(this Image g, float endValue, float duration) => Tgt(DOTween.ToAlpha(() => g.color, c => g.color = c, endValue, duration), g);
        public static TweenerCore<Color> DOColor(this Image g, Color endValue, float duration) => Tgt(DOTween.To(() => g.color, c => g.color = c, endValue, duration), g);
        public static TweenerCore<float> DOFillAmount(this Image g, float endValue, float duration) => Tgt(DOTween.To(() => g.fillAmount, f => g.fillAmount = f, Mathf.Clamp01(endValue), duration), g);
        public static TweenerCore<float> DOFade(this Text g, float endValue, float duration) => Tgt(DOTween.ToAlpha(() => g.color, c => g.color = c, endValue, duration), g);
        public static TweenerCore<Color> DOColor(this Text g, Color endValue, float duration) => Tgt(DOTween.To(() => g.color, c => g.color = c, endValue, duration), g);
        public static TweenerCore<string> DOText(this Text g, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null) => Tgt(DOTween.To(() => g.text, s => g.text = s, endValue, duration), g);
        public static TweenerCore<float> DOFade(this TMP_Text g, float endValue, float duration) => Tgt(DOTween.ToAlpha(() => g.color, c => g.color = c, endValue, duration), g);
        public static TweenerCore<Color> DOColor(this TMP_Text g, Color endValue, float duration) => Tgt(DOTween.To(() => g.color, c => g.color = c, endValue, duration), g);
        public static TweenerCore<float> DOFontSize(this TMP_Text g, float endValue, float duration) => Tgt(DOTween.To(() => g.fontSize, f => g.fontSize = f, endValue, duration), g);
        public static TweenerCore<int> DOMaxVisibleCharacters(this TMP_Text g, int endValue, float duration) => Tgt(DOTween.To(() => g.maxVisibleCharacters, i => g.maxVisibleCharacters = i, endValue, duration), g);
        public static TweenerCore<string> DOText(this TMP_Text g, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null) => Tgt(DOTween.To(() => g.text, s => g.text = s, endValue, duration), g);
        public static TweenerCore<float> DOValue(this Slider s, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => s.value, v => s.value = v, endValue, duration), s);
        public static TweenerCore<float> DOValue(this Scrollbar s, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => s.value, v => s.value = v, endValue, duration), s);
        public static TweenerCore<float> DOVerticalNormalizedPos(this ScrollRect s, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => s.verticalNormalizedPosition, v => s.verticalNormalizedPosition = v, endValue, duration), s);
        public static TweenerCore<float> DOHorizontalNormalizedPos(this ScrollRect s, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => s.horizontalNormalizedPosition, v => s.horizontalNormalizedPosition = v, endValue, duration), s);
        public static TweenerCore<Vector2> DONormalizedPos(this ScrollRect s, Vector2 endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => s.normalizedPosition, v => s.normalizedPosition = v, endValue, duration), s);

        // RectTransform
        public static TweenerCore<Vector2> DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration), t);
        public static TweenerCore<float> DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration), t);
        public static TweenerCore<float> DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration), t);
        public static TweenerCore<Vector3> DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.anchoredPosition3D, v => t.anchoredPosition3D = v, endValue, duration), t);
        public static TweenerCore<Vector2> DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) => Tgt(DOTween.To(() => t.sizeDelta, v => t.sizeDelta = v, endValue, duration), t);
        public static TweenerCore<Vector2> DOPivot(this RectTransform t, Vector2 endValue, float duration) => Tgt(DOTween.To(() => t.pivot, v => t.pivot = v, endValue, duration), t);
        public static Tweener DOPunchAnchorPos(this RectTransform t, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) =>
            Tgt(DOTween.Punch(() => t.anchoredPosition, v => t.anchoredPosition = v, punch, duration, vibrato, elasticity), t);
        public static Tweener DOShakeAnchorPos(this RectTransform t, float duration, float strength = 100f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            Tgt(DOTween.Shake(() => t.anchoredPosition, v => t.anchoredPosition = v, duration, new Vector3(strength, strength, 0f), vibrato), t);

        // Kill/complete by target, as DOTween's component shortcuts do.
        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
        public static int DOKill(this Material m, bool complete = false) => DOTween.Kill(m, complete);
        public static int DOComplete(this Component c, bool withCallbacks = false) => DOTween.Complete(c, withCallbacks);
        public static int DOPause(this Component c) => DOTween.Pause(c);
        public static int DOPlay(this Component c) => DOTween.Play(c);
        public static int DORestart(this Component c, bool includeDelay = true) => DOTween.Restart(c);
    }

    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }
}
