// Stand-in for UnityEngine.EventSystems (Unity UI package, not available here): the event system and its
// selection, event data, handler interfaces, ExecuteEvents and raycasters.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems;

public abstract class UIBehaviour : MonoBehaviour
{
    protected virtual void Awake() { }
    protected virtual void OnEnable() { }
    protected virtual void Start() { }
    protected virtual void OnDisable() { }
    protected virtual void OnDestroy() { }
    public virtual bool IsActive() => isActiveAndEnabled;
}

public interface IEventSystemHandler { }
public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
/// <summary>
/// These interfaces without a method declare none here, unlike Unity, where each declares its own
/// handler method, such as OnPointerDown(PointerEventData).
/// </summary>
public interface IPointerDownHandler : IEventSystemHandler { }
public interface IPointerUpHandler : IEventSystemHandler { }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
public interface IInitializePotentialDragHandler : IEventSystemHandler { }
public interface IBeginDragHandler : IEventSystemHandler { }
public interface IDragHandler : IEventSystemHandler { }
public interface IEndDragHandler : IEventSystemHandler { }
public interface IScrollHandler : IEventSystemHandler { }
public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
public interface IMoveHandler : IEventSystemHandler { }
public interface ISubmitHandler : IEventSystemHandler { }

public class BaseEventData
{
    /// <summary>
    /// The event system argument is ignored here; Unity's event data keeps it and also carries a
    /// used flag and the selected object, which this stub lacks.
    /// </summary>
    public BaseEventData(EventSystem eventSystem) { }
}

public class PointerEventData : BaseEventData
{
    public enum InputButton { Left, Right, Middle }
    public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    public Vector2 position { get; set; }
    public Vector2 delta { get; set; }
    public Vector2 scrollDelta { get; set; }
    public InputButton button { get; set; }
}

public struct RaycastResult
{
    public GameObject gameObject { get; set; }
    public BaseRaycaster module;
    public float distance, index;
    public int depth, sortingOrder;
    public Vector2 screenPosition;
}

public abstract class BaseRaycaster : UIBehaviour
{
    internal static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();
    public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    public abstract Camera eventCamera { get; }
    public virtual int sortOrderPriority => int.MinValue;
    protected override void OnEnable() { base.OnEnable(); if (!s_Raycasters.Contains(this)) s_Raycasters.Add(this); }
    protected override void OnDisable() { s_Raycasters.Remove(this); base.OnDisable(); }
}

public class EventSystem : UIBehaviour
{
    static readonly List<EventSystem> s_Systems = new List<EventSystem>();
    static EventSystem s_Current;
    GameObject m_Selected;

    public static EventSystem current { get => s_Current != null ? s_Current : null; set => s_Current = value; }

    // Host side: when set, IsPointerOverGameObject answers this instead of raycasting at Input.mousePosition.
    public static bool? PointerOverGameObjectOverride { get; set; }

    public GameObject firstSelectedGameObject { get; set; }
    public bool alreadySelecting { get; private set; }
    public GameObject currentSelectedGameObject => m_Selected != null ? m_Selected : null;

    protected override void OnEnable()
    {
        base.OnEnable();
        s_Systems.Add(this);
        if (s_Current == null) s_Current = this;
    }
    protected override void OnDisable()
    {
        s_Systems.Remove(this);
        if (s_Current == this) s_Current = s_Systems.Count > 0 ? s_Systems[0] : null;
        base.OnDisable();
    }
    protected override void Start()
    {
        base.Start();
        if (firstSelectedGameObject != null && m_Selected == null) SetSelectedGameObject(firstSelectedGameObject);
    }

    // Deselects the old object and selects the new one through their ISelect/IDeselect handlers.
    public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
    public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
    {
        if (alreadySelecting) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
        alreadySelecting = true;
        try
        {
            if (selected == m_Selected) return;
            pointer ??= new BaseEventData(this);
            ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.deselectHandler);
            m_Selected = selected;
            ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.selectHandler);
        }
        finally { alreadySelecting = false; }
    }

    public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
    {
        raycastResults.Clear();
        foreach (var r in BaseRaycaster.s_Raycasters.ToArray())
            if (r != null && r.IsActive()) r.Raycast(eventData, raycastResults);
        // This ordering ignores camera depth and sorting layers, which Unity's comparer weighs
        // before sorting order.
        raycastResults.Sort((a, b) =>
        {
            if (a.module != b.module)
            {
                int c = b.module.sortOrderPriority.CompareTo(a.module.sortOrderPriority);
                if (c != 0) return c;
            }
            if (a.sortingOrder != b.sortingOrder) return b.sortingOrder.CompareTo(a.sortingOrder);
            if (a.module == b.module && a.depth != b.depth) return b.depth.CompareTo(a.depth);
            if (a.distance != b.distance) return a.distance.CompareTo(b.distance);
            return a.index.CompareTo(b.index);
        });
    }

    public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);
    /// <summary>
    /// The pointerId is ignored here; Unity passes it to the current input module, while this stub
    /// raycasts at Input.mousePosition instead.
    /// </summary>
    public bool IsPointerOverGameObject(int pointerId)
    {
        if (PointerOverGameObjectOverride.HasValue) return PointerOverGameObjectOverride.Value;
        var results = new List<RaycastResult>();
        RaycastAll(new PointerEventData(this) { position = Input.mousePosition }, results);
        return results.Count > 0;
    }
    internal static void ResetState() { s_Current = null; s_Systems.Clear(); PointerOverGameObjectOverride = null; BaseRaycaster.s_Raycasters.Clear(); }
}

public static class ExecuteEvents
{
    public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

    static T Data<T>(BaseEventData d) where T : BaseEventData =>
        d as T ?? throw new ArgumentException($"Invalid type: {d?.GetType()} passed to event expecting {typeof(T)}");

    /// <summary>
    /// Only these five event functions exist here; Unity's ExecuteEvents also has ones for pointer
    /// down and up, dragging, scrolling, moving, submitting and more.
    /// </summary>
    public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter(Data<PointerEventData>(d));
    public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit(Data<PointerEventData>(d));
    public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(Data<PointerEventData>(d));
    public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
    public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);

    // The active and enabled handlers of T on an object.
    static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
    {
        var l = new List<T>();
        if (go == null || !go.activeInHierarchy) return l;
        foreach (var c in go.GetComponents<Component>())
            if (c is T t && (!(c is Behaviour b) || b.isActiveAndEnabled)) l.Add(t);
        return l;
    }
    public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
    {
        var handlers = Handlers<T>(target);
        foreach (var h in handlers)
        {
            try { functor(h, eventData); }
            catch (Exception e) { Engine.Report(e); }
        }
        return handlers.Count > 0;
    }
    public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
    {
        for (var t = root != null ? root.transform : null; t != null; t = t.parent)
            if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
        return null;
    }
}
