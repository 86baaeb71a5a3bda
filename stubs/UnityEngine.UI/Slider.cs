// Stand-in for UnityEngine.UI's Slider, Scrollbar and ScrollRect (Unity UI package, not available here):
// values clamped as in Unity, events raised; ScrollRect places its content against its viewport.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Slider : Selectable
{
    [Serializable] public class SliderEvent : UnityEvent<float> { }

    [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
    [SerializeField] bool m_WholeNumbers;
    [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

    protected Slider() { }

    public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
    public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
    public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
    public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); } }
    public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
    protected virtual void Set(float input, bool sendCallback)
    {
        // Reversed bounds are swapped first, so with minValue 5 and maxValue 2 an input of 3 stays
        // 3; Unity's Mathf.Clamp would give 5. No fill or handle is moved as Unity's UpdateVisuals
        // does.
        float v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
        if (m_WholeNumbers) v = Mathf.Round(v);
        if (m_Value == v) return;
        m_Value = v;
        if (sendCallback) m_OnValueChanged.Invoke(v);
    }
}

public class Scrollbar : Selectable
{
    [Serializable] public class ScrollEvent : UnityEvent<float> { }

    [SerializeField] float m_Value;
    [SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();

    protected Scrollbar() { }

    public ScrollEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
    public float value
    {
        get => m_Value;
        set => Set(value, true);
    }
    public virtual void SetValueWithoutNotify(float input) => Set(input, false);
    void Set(float input, bool sendCallback)
    {
        float v = Mathf.Clamp01(input);
        if (m_Value == v) return;
        m_Value = v;
        if (sendCallback) m_OnValueChanged.Invoke(value);
    }
}

// Normalized positions are worked out from the content's and the viewport's rectangles, as in Unity.
public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
{
    public enum MovementType { Unrestricted, Elastic, Clamped }

    [SerializeField] RectTransform m_Content;
    [SerializeField] Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;
    [SerializeField] Vector2 m_Fallback = new Vector2(0f, 1f);

    protected ScrollRect() { }

    public RectTransform content { get => m_Content; set => m_Content = value; }
    public bool horizontal { get; set; } = true;
    public bool vertical { get; set; } = true;
    public MovementType movementType { get; set; } = MovementType.Elastic;
    public float scrollSensitivity { get; set; } = 1f;
    /// <summary>
    /// Only stored; nothing moves the content by it, so there is no inertia as in Unity.
    /// </summary>
    public Vector2 velocity { get; set; }
    public Scrollbar horizontalScrollbar
    {
        get => m_HorizontalScrollbar;
        set { m_HorizontalScrollbar?.onValueChanged.RemoveListener(SetHorizontal); m_HorizontalScrollbar = value; m_HorizontalScrollbar?.onValueChanged.AddListener(SetHorizontal); }
    }
    public Scrollbar verticalScrollbar
    {
        get => m_VerticalScrollbar;
        set { m_VerticalScrollbar?.onValueChanged.RemoveListener(SetVertical); m_VerticalScrollbar = value; m_VerticalScrollbar?.onValueChanged.AddListener(SetVertical); }
    }
    void SetHorizontal(float v) => SetNormalizedPosition(v, 0, false);
    void SetVertical(float v) => SetNormalizedPosition(v, 1, false);

    protected override void OnEnable()
    {
        base.OnEnable();
        horizontalScrollbar = m_HorizontalScrollbar;
        verticalScrollbar = m_VerticalScrollbar;
    }
    protected override void OnDisable()
    {
        m_HorizontalScrollbar?.onValueChanged.RemoveListener(SetHorizontal);
        m_VerticalScrollbar?.onValueChanged.RemoveListener(SetVertical);
        base.OnDisable();
    }

    RectTransform ViewRect => (RectTransform)transform;
    Bounds ContentBounds => RectTransformUtility.CalculateRelativeRectTransformBounds(ViewRect, m_Content);
    Bounds ViewBounds { get { var r = ViewRect.rect; return new Bounds(r.center, r.size); } }

    public Vector2 normalizedPosition
    {
        get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
        set { SetNormalizedPosition(value.x, 0, true); SetNormalizedPosition(value.y, 1, true); }
    }
    public float horizontalNormalizedPosition { get => GetNormalizedPosition(0); set => SetNormalizedPosition(value, 0, true); }
    public float verticalNormalizedPosition { get => GetNormalizedPosition(1); set => SetNormalizedPosition(value, 1, true); }

    float GetNormalizedPosition(int axis)
    {
        if (m_Content == null) return m_Fallback[axis];
        Bounds c = ContentBounds, v = ViewBounds;
        if (c.size[axis] <= v.size[axis] || Mathf.Approximately(c.size[axis], v.size[axis])) return v.min[axis] > c.min[axis] ? 1f : 0f;
        return (v.min[axis] - c.min[axis]) / (c.size[axis] - v.size[axis]);
    }

    protected virtual void SetNormalizedPosition(float value, int axis, bool updateScrollbar)
    {
        if (m_Content == null) m_Fallback[axis] = value;
        else
        {
            Bounds c = ContentBounds, v = ViewBounds;
            float delta = v.min[axis] - value * (c.size[axis] - v.size[axis]) - c.min[axis];
            Vector3 lp = m_Content.localPosition;
            // Unity also zeroes velocity on this axis when it moves the content; this stub leaves
            // velocity alone.
            if (Mathf.Abs(delta) > 0.01f) { lp[axis] += delta; m_Content.localPosition = lp; }
        }
        if (updateScrollbar) (axis == 0 ? m_HorizontalScrollbar : m_VerticalScrollbar)?.SetValueWithoutNotify(value);
    }
    public virtual void OnInitializePotentialDrag(PointerEventData eventData) => velocity = Vector2.zero;
    public virtual void OnBeginDrag(PointerEventData eventData) { }
    public virtual void OnEndDrag(PointerEventData eventData) { }
    /// <summary>
    /// Any mouse button drags and the raw screen delta is applied; Unity drags with the left button
    /// only and works from the cursor's local position in the viewport.
    /// </summary>
    public virtual void OnDrag(PointerEventData eventData) => Move(new Vector2(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f));
    public virtual void OnScroll(PointerEventData data)
    {
        Vector2 d = data.scrollDelta;
        d.y *= -1f;
        if (vertical && !horizontal) { if (Mathf.Abs(d.x) > Mathf.Abs(d.y)) d.y = d.x; d.x = 0f; }
        if (horizontal && !vertical) { if (Mathf.Abs(d.y) > Mathf.Abs(d.x)) d.x = d.y; d.y = 0f; }
        Move(d * scrollSensitivity);
    }
    // Moves the content, clamped to the viewport unless unrestricted, and keeps the scrollbars in step.
    void Move(Vector2 d)
    {
        if (m_Content == null) return;
        m_Content.localPosition += (Vector3)d;
        // Elastic is clamped at once like Clamped, with no overshoot and spring-back as in Unity.
        if (movementType != MovementType.Unrestricted)
            for (int axis = 0; axis < 2; axis++)
            {
                float n = GetNormalizedPosition(axis);
                if (ContentBounds.size[axis] > ViewBounds.size[axis] && (n < 0f || n > 1f))
                {
                    Bounds c = ContentBounds, v = ViewBounds;
                    Vector3 lp = m_Content.localPosition;
                    lp[axis] += v.min[axis] - Mathf.Clamp01(n) * (c.size[axis] - v.size[axis]) - c.min[axis];
                    m_Content.localPosition = lp;
                }
            }
        m_HorizontalScrollbar?.SetValueWithoutNotify(horizontalNormalizedPosition);
        m_VerticalScrollbar?.SetValueWithoutNotify(verticalNormalizedPosition);
    }
}
