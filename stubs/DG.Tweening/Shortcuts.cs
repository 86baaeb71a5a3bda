// Stand-in for DOTween's shortcut extensions (DG.Tweening ShortcutExtensions and its UI module; not
// available here): each builds a DOTween.To on the member it animates, with the object as target.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public static class ShortcutExtensions
{
    static T On<T>(T t, object target) where T : Tween { t.target = target; return t; }

    // Transform
    public static TweenerCore<Vector3> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.position, v => t.position = v, endValue, duration), t);
    public static TweenerCore<Vector3> DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.localPosition, v => t.localPosition = v, endValue, duration), t);
    public static TweenerCore<float> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration), t);
    public static TweenerCore<float> DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration), t);
    public static TweenerCore<Vector3> DOScale(this Transform t, Vector3 endValue, float duration) => On(DOTween.To(() => t.localScale, v => t.localScale = v, endValue, duration), t);
    public static TweenerCore<Vector3> DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
    public static TweenerCore<Quaternion> DORotateQuaternion(this Transform t, Quaternion endValue, float duration) => On(DOTween.To(() => t.rotation, q => t.rotation = q, endValue, duration), t);
    public static TweenerCore<Vector3> DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => On(Euler(() => t.eulerAngles, q => t.rotation = q, endValue, duration, mode), t);
    public static TweenerCore<Vector3> DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => On(Euler(() => t.localEulerAngles, q => t.localRotation = q, endValue, duration, mode), t);
    public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) => On(DOTween.Punch(() => t.localScale, v => t.localScale = v, punch, duration, vibrato, elasticity), t);

    // Euler angles take the shortest way (Fast), go as given (FastBeyond360) or add to the start (axis-add modes).
    static TweenerCore<Vector3> Euler(DOGetter<Vector3> get, System.Action<Quaternion> set, Vector3 end, float duration, RotateMode mode)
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
    public static TweenerCore<Vector3> DOMove(this Rigidbody r, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => r.position, r.MovePosition, endValue, duration), r);
    public static TweenerCore<Quaternion> DORotate(this Rigidbody r, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => On(DOTween.To(() => r.rotation, r.MoveRotation, Quaternion.Euler(endValue), duration), r);

    // Colors and fades
    public static TweenerCore<Color> DOColor(this Material m, Color endValue, float duration) => On(DOTween.To(() => m.color, c => m.color = c, endValue, duration), m);
    public static TweenerCore<float> DOFade(this CanvasGroup g, float endValue, float duration) => On(DOTween.To(() => g.alpha, a => g.alpha = a, endValue, duration), g);
    public static TweenerCore<float> DOFade(this Graphic g, float endValue, float duration) => On(DOTween.ToAlpha(() => g.color, c => g.color = c, endValue, duration), g);
    public static TweenerCore<Color> DOColor(this Graphic g, Color endValue, float duration) => On(DOTween.To(() => g.color, c => g.color = c, endValue, duration), g);
    public static TweenerCore<float> DOFillAmount(this Image g, float endValue, float duration) => On(DOTween.To(() => g.fillAmount, f => g.fillAmount = f, Mathf.Clamp01(endValue), duration), g);

    // RectTransform
    public static TweenerCore<Vector2> DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration), t);
    public static TweenerCore<float> DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration), t);
    public static TweenerCore<float> DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration), t);
    public static TweenerCore<Vector2> DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.sizeDelta, v => t.sizeDelta = v, endValue, duration), t);

    // Kill/complete every tween whose target is the component.
    public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
    public static int DOComplete(this Component c, bool withCallbacks = false) => DOTween.Complete(c, withCallbacks);
}
