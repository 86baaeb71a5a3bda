// Stand-in for UnityEngine.UI's Selectable, Navigation, Button and Toggle (Unity UI package, not available
// here): they keep their state (interactable, selection, pointer) and raise their events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

[Serializable]
public struct Navigation
{
    [Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
    public Mode mode { get; set; }
    public Selectable selectOnUp { get; set; }
    public Selectable selectOnDown { get; set; }
    public Selectable selectOnLeft { get; set; }
    public Selectable selectOnRight { get; set; }
    public static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic };
}

public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
{
    static readonly List<Selectable> s_Selectables = new List<Selectable>();

    [SerializeField] Navigation m_Navigation = Navigation.defaultNavigation;
    [SerializeField] bool m_Interactable = true;
    [SerializeField] Graphic m_TargetGraphic;
    bool m_PointerInside, m_PointerDown, m_HasSelection;

    protected Selectable() { }

    public Navigation navigation { get => m_Navigation; set => m_Navigation = value; }
    public bool interactable
    {
        get => m_Interactable;
        set
        {
            m_Interactable = value;
            if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                EventSystem.current.SetSelectedGameObject(null);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        if (!s_Selectables.Contains(this)) s_Selectables.Add(this);
        m_HasSelection = EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject;
    }
    protected override void OnDisable()
    {
        s_Selectables.Remove(this);
        m_HasSelection = m_PointerDown = m_PointerInside = false;
        base.OnDisable();
    }

    // Interactable unless it or a CanvasGroup above it says otherwise.
    public virtual bool IsInteractable()
    {
        if (!m_Interactable) return false;
        // Only the first CanvasGroup on each object is consulted; Unity checks every CanvasGroup
        // component on it.
        for (var t = transform; t != null; t = t.parent)
        {
            var g = t.GetComponent<CanvasGroup>();
            if (g != null && g.enabled)
            {
                if (!g.interactable) return false;
                if (g.ignoreParentGroups) break;
            }
        }
        return true;
    }
    public virtual void OnPointerEnter(PointerEventData eventData) => m_PointerInside = true;
    public virtual void OnPointerExit(PointerEventData eventData) => m_PointerInside = false;
    public virtual void OnSelect(BaseEventData eventData) => m_HasSelection = true;
    public virtual void OnDeselect(BaseEventData eventData) => m_HasSelection = false;

    public virtual void Select()
    {
        // With no EventSystem this stub marks itself selected by calling OnSelect; Unity's Select
        // returns without doing anything then.
        if (EventSystem.current == null) { OnSelect(null); return; }
        if (!EventSystem.current.alreadySelecting) EventSystem.current.SetSelectedGameObject(gameObject);
    }
}

public class Button : Selectable, IPointerClickHandler, ISubmitHandler
{
    [Serializable] public class ButtonClickedEvent : UnityEvent { }

    [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
    public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

    protected Button() { }

    void Press() { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // A null eventData counts as a left click here; Unity reads eventData.button and so throws
        // on null. Toggle's handler below does the same.
        if (eventData == null || eventData.button == PointerEventData.InputButton.Left) Press();
    }
}

public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
{
    [Serializable] public class ToggleEvent : UnityEvent<bool> { }

    [SerializeField] bool m_IsOn;
    public ToggleEvent onValueChanged = new ToggleEvent();

    protected Toggle() { }

    public bool isOn { get => m_IsOn; set => Set(value, true); }
    void Set(bool value, bool notify)
    {
        // No ToggleGroup is consulted and no graphic effect is played, unlike Unity's Toggle.
        if (m_IsOn == value) return;
        m_IsOn = value;
        if (notify) onValueChanged.Invoke(m_IsOn);
    }
    void InternalToggle() { if (IsActive() && IsInteractable()) isOn = !isOn; }
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (eventData == null || eventData.button == PointerEventData.InputButton.Left) InternalToggle();
    }
}
