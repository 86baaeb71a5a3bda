// Stand-in for DOTween's shortcut extensions (DG.Tweening ShortcutExtensions and its UI module; not
// available here): each builds a DOTween.To on the member it animates, with the object as target.
using UnityEngine;

namespace DG.Tweening;

public static class ShortcutExtensions
{
    static T On<T>(T t, object target) where T : Tween { t.target = target; return t; }

    // Transform
    public static TweenerCore<Vector3> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.position, v => t.position = v, endValue, duration), t);
    /// <summary>
    /// snapping is ignored in these shortcuts; in DOTween, true rounds the tweened values to whole
    /// numbers.
    /// </summary>
    public static TweenerCore<Vector3> DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.localPosition, v => t.localPosition = v, endValue, duration), t);
    public static TweenerCore<float> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration), t);
    public static TweenerCore<Quaternion> DORotateQuaternion(this Transform t, Quaternion endValue, float duration) => On(DOTween.To(() => t.rotation, q => t.rotation = q, endValue, duration), t);
    public static TweenerCore<Vector3> DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => On(Euler(() => t.localEulerAngles, q => t.localRotation = q, endValue, duration, mode), t);

    // Euler angles take the shortest way (Fast), go as given (FastBeyond360) or add to the start (axis-add modes).
    static TweenerCore<Vector3> Euler(DOGetter<Vector3> get, System.Action<Quaternion> set, Vector3 end, float duration, RotateMode mode)
    {
        var core = DOTween.To(get, v => set(Quaternion.Euler(v)), end, duration);
        core.m_AfterStartup = c =>
        {
            // Both axis-add modes add end to the start Euler angles here; DOTween turns about
            // world or local axes instead.
            Vector3 s = c.startValue, e = mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd ? s + end : c.endValue;
            if (mode == RotateMode.Fast) for (int i = 0; i < 3; i++) e[i] = s[i] + Mathf.DeltaAngle(s[i], e[i]);
            c.endValue = e;
        };
        return core;
    }

    // Rigidbody
    public static TweenerCore<Vector3> DOMove(this Rigidbody r, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => r.position, r.MovePosition, endValue, duration), r);
    /// <summary>
    /// mode is ignored: this stub always slerps to the quaternion, unlike DOTween, which honours
    /// it.
    /// </summary>
    public static TweenerCore<Quaternion> DORotate(this Rigidbody r, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => On(DOTween.To(() => r.rotation, r.MoveRotation, Quaternion.Euler(endValue), duration), r);
    public static TweenerCore<float> DOFade(this CanvasGroup g, float endValue, float duration) => On(DOTween.To(() => g.alpha, a => g.alpha = a, endValue, duration), g);

    // RectTransform
    public static TweenerCore<Vector2> DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) => On(DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration), t);

    // Kill/complete every tween whose target is the component.
    public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
}
