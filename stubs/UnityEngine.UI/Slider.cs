// Stand-in for UnityEngine.UI's Slider, Scrollbar and ScrollRect (Unity UI package, not available here):
// values clamped as in Unity, events raised; ScrollRect positions content against its viewport.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        public RectTransform fillRect;
        public RectTransform handleRect;
        public Direction direction = Direction.LeftToRight;

        protected Slider() { }

        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); } }
        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
        public float normalizedValue
        {
            get => Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value);
            set => this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value);
        }
        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        float Clamp(float v)
        {
            v = Mathf.Clamp(v, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
            return m_WholeNumbers ? Mathf.Round(v) : v;
        }
        protected virtual void Set(float input, bool sendCallback)
        {
            float v = Clamp(input);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) m_OnValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] float m_Value, m_Size = 0.2f;
        [SerializeField] int m_NumberOfSteps;
        [SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();
        public RectTransform handleRect;
        public Direction direction = Direction.LeftToRight;

        protected Scrollbar() { }

        public ScrollEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
        public int numberOfSteps { get => m_NumberOfSteps; set { m_NumberOfSteps = value; Set(m_Value, true); } }
        public float value
        {
            get
            {
                float v = m_Value;
                if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return v;
            }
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
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
    }

    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content, m_Viewport;
        [SerializeField] Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        [SerializeField] Vector2 m_FallbackPosition = new Vector2(0f, 1f);

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public Vector2 velocity { get; set; }
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
        public float horizontalScrollbarSpacing { get; set; }
        public float verticalScrollbarSpacing { get; set; }
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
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

        protected ScrollRect() { }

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

        protected RectTransform viewRect => m_Viewport != null ? m_Viewport : (RectTransform)transform;

        Bounds ContentBounds => m_Content == null ? default : RectTransformUtility.CalculateRelativeRectTransformBounds(viewRect, m_Content);
        Bounds ViewBounds { get { var r = viewRect.rect; return new Bounds(r.center, r.size); } }

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { SetNormalizedPosition(value.x, 0, true); SetNormalizedPosition(value.y, 1, true); }
        }
        public float horizontalNormalizedPosition { get => GetNormalizedPosition(0); set => SetNormalizedPosition(value, 0, true); }
        public float verticalNormalizedPosition { get => GetNormalizedPosition(1); set => SetNormalizedPosition(value, 1, true); }

        float GetNormalizedPosition(int axis)
        {
            if (m_Content == null) return m_FallbackPosition[axis];
            Bounds c = ContentBounds, v = ViewBounds;
            if (c.size[axis] <= v.size[axis] || Mathf.Approximately(c.size[axis], v.size[axis]))
                return v.min[axis] > c.min[axis] ? 1f : 0f;
            return (v.min[axis] - c.min[axis]) / (c.size[axis] - v.size[axis]);
        }

        protected virtual void SetNormalizedPosition(float value, int axis, bool updateScrollbar)
        {
            Vector2 before = normalizedPosition;
            if (m_Content == null)
            {
                m_FallbackPosition[axis] = value;
            }
            else
            {
                Bounds c = ContentBounds, v = ViewBounds;
                float hidden = c.size[axis] - v.size[axis];
                float newMin = v.min[axis] - value * hidden;
                float delta = newMin - c.min[axis];
                Vector3 lp = m_Content.localPosition;
                if (Mathf.Abs(delta) > 0.01f) { lp[axis] += delta; m_Content.localPosition = lp; }
            }
            if (updateScrollbar)
            {
                var bar = axis == 0 ? m_HorizontalScrollbar : m_VerticalScrollbar;
                bar?.SetValueWithoutNotify(value);
            }
            Vector2 after = normalizedPosition;
            if (after != before) m_OnValueChanged.Invoke(after);
        }

        public virtual void StopMovement() => velocity = Vector2.zero;
        public virtual void Rebuild(CanvasUpdate executing) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => velocity = Vector2.zero;
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (m_Content == null) return;
            Vector3 lp = m_Content.localPosition;
            if (horizontal) lp.x += eventData.delta.x;
            if (vertical) lp.y += eventData.delta.y;
            SetContentLocal(lp);
        }
        public virtual void OnScroll(PointerEventData data)
        {
            if (m_Content == null) return;
            Vector2 d = data.scrollDelta;
            d.y *= -1f;
            if (vertical && !horizontal) { if (Mathf.Abs(d.x) > Mathf.Abs(d.y)) d.y = d.x; d.x = 0f; }
            if (horizontal && !vertical) { if (Mathf.Abs(d.y) > Mathf.Abs(d.x)) d.x = d.y; d.y = 0f; }
            Vector3 lp = m_Content.localPosition;
            lp.x += d.x * scrollSensitivity;
            lp.y += d.y * scrollSensitivity;
            SetContentLocal(lp);
        }
        void SetContentLocal(Vector3 lp)
        {
            Vector2 before = normalizedPosition;
            m_Content.localPosition = lp;
            if (movementType != MovementType.Unrestricted)
            {
                for (int axis = 0; axis < 2; axis++)
                {
                    float n = GetNormalizedPosition(axis);
                    Bounds c = ContentBounds, v = ViewBounds;
                    if (c.size[axis] > v.size[axis] && (n < 0f || n > 1f)) SetNormalizedPosition(Mathf.Clamp01(n), axis, false);
                }
            }
            m_HorizontalScrollbar?.SetValueWithoutNotify(horizontalNormalizedPosition);
            m_VerticalScrollbar?.SetValueWithoutNotify(verticalNormalizedPosition);
            Vector2 after = normalizedPosition;
            if (after != before) m_OnValueChanged.Invoke(after);
        }
    }
}
