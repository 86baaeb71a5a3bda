// Stand-in for Rewired's InputMapper (the Rewired input library, not available here): listens for the next input
// on the controller of a map and binds it to an action, asking about conflicts first.
//
// Polled once per frame (ReInput.Tick). Candidates: keys and buttons going down this frame, joystick axes passing
// 0.7 this frame, mouse axes beyond 0.7 (unless ignored). A modifier key (Shift, Control, Alt, Command) counts only
// with allowKeyboardModifierKeyAsPrimary, once held holdDurationToMapKeyboardModifierKeyAsPrimary seconds or on
// release; no key+modifier combinations. A conflict is another binding of the same element (overlapping axis half)
// in a map of the same controller and category, any layout. The mapper stops after a binding.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired;

public struct ControllerPollingInfo
{
    public Controller controller { get; internal set; }
    public ControllerType controllerType => controller?.type ?? ControllerType.Keyboard;
    public ControllerElementIdentifier elementIdentifier { get; internal set; }
    public string elementIdentifierName => elementIdentifier?.name ?? string.Empty;
    public ControllerElementType elementType => elementIdentifier?.elementType ?? ControllerElementType.Button;
    public Pole axisPole { get; internal set; }
    public KeyCode keyboardKey => controllerType == ControllerType.Keyboard && elementIdentifier != null ? (KeyCode)elementIdentifier.id : KeyCode.None;
}

// The binding the mapper is about to make.
public sealed class ElementAssignmentInfo
{
    public ControllerMap controllerMap { get; internal set; }
    public InputAction action { get; internal set; }
    public ControllerElementIdentifier elementIdentifier { get; internal set; }
    public ControllerElementType elementType => elementIdentifier.elementType;
    public AxisRange axisRange { get; internal set; }
    public Pole axisContribution { get; internal set; }
}

// An existing binding that uses the same element.
public sealed class ElementAssignmentConflictInfo
{
    public ControllerMap controllerMap { get; internal set; }
    public ActionElementMap elementMap { get; internal set; }
    public InputAction action => ReInput.mapping.GetAction(elementMap.actionId);
}

public sealed class InputMapper
{
    public enum Status { Idle, Listening }
    public enum ConflictResponse { Cancel, Replace, Add, Ignore }

    /// <summary>
    /// Rewired's Options also has switches such as allowAxes, allowButtons and checkForConflicts;
    /// this stub lacks them, so axes and buttons are always candidates and conflicts are always
    /// checked.
    /// </summary>
    public sealed class Options
    {
        public float timeout { get; set; } = 5f; // seconds of listening (unscaled); 0 = no timeout
        public bool ignoreMouseXAxis { get; set; } = true;
        public bool ignoreMouseYAxis { get; set; } = true;
        public bool allowKeyboardModifierKeyAsPrimary { get; set; }
        public float holdDurationToMapKeyboardModifierKeyAsPrimary { get; set; }
        public Func<ControllerPollingInfo, bool> isElementAllowedCallback { get; set; }
    }

    public sealed class Context
    {
        public int actionId { get; set; }
        public ControllerMap controllerMap { get; set; }
        public AxisRange actionRange { get; set; }
        public ActionElementMap actionElementMapToReplace { get; set; }
    }

    public sealed class InputMappedEventData
    {
        public InputMapper inputMapper { get; internal set; }
        public ActionElementMap actionElementMap { get; internal set; }
    }

    public sealed class StoppedEventData
    {
        public InputMapper inputMapper { get; internal set; }
    }

    public sealed class ConflictFoundEventData
    {
        public InputMapper inputMapper { get; internal set; }
        public ElementAssignmentInfo assignment { get; internal set; }
        public IList<ElementAssignmentConflictInfo> conflicts { get; internal set; }
        public Action<ConflictResponse> responseCallback { get; internal set; }
    }

    static readonly KeyCode[] ModifierKeys = { KeyCode.LeftShift, KeyCode.RightShift, KeyCode.LeftControl, KeyCode.RightControl,
        KeyCode.LeftAlt, KeyCode.RightAlt, KeyCode.LeftCommand, KeyCode.RightCommand };

    Context context;
    float startTime, modifierTime;
    KeyCode pendingModifier;
    bool waitingForResponse;
    int session;

    public Options options { get; } = new Options();
    public Status status { get; private set; }

    public event Action<InputMappedEventData> InputMappedEvent;
    public event Action<StoppedEventData> StoppedEvent;
    public event Action<ConflictFoundEventData> ConflictFoundEvent;

    public void Start(Context context)
    {
        if (context?.controllerMap == null || ReInput.mapping.GetAction(context.actionId) == null)
            throw new ArgumentException("InputMapper.Start needs a controller map and a defined action.");
        if (status != Status.Idle) Stop();
        this.context = context;
        status = Status.Listening;
        startTime = Time.unscaledTime;
        pendingModifier = KeyCode.None;
        waitingForResponse = false;
        session++;
        ReInput.s_Listening.Add(this);
    }

    public void Stop()
    {
        if (status == Status.Idle) return;
        status = Status.Idle;
        waitingForResponse = false;
        session++;
        ReInput.s_Listening.Remove(this);
        Raise(StoppedEvent, new StoppedEventData { inputMapper = this });
    }

    public void RemoveAllEventListeners()
    {
        InputMappedEvent = null;
        StoppedEvent = null;
        ConflictFoundEvent = null;
    }

    internal void Poll()
    {
        if (status != Status.Listening || waitingForResponse) return;
        var controller = context.controllerMap.controller;
        if (options.timeout > 0f && Time.unscaledTime - startTime >= options.timeout
            || ReInput.GetController(controller.type, controller.id) != controller) { Stop(); return; }
        foreach (var info in Candidates(controller))
        {
            var allowed = options.isElementAllowedCallback;
            if (allowed != null && !allowed(info)) { if (status != Status.Listening) return; continue; }
            Assign(info);
            return;
        }
    }

    IEnumerable<ControllerPollingInfo> Candidates(Controller c)
    {
        if (c.type == ControllerType.Keyboard && pendingModifier != KeyCode.None
            && (!Input.GetKey(pendingModifier) || Time.unscaledTime - modifierTime >= options.holdDurationToMapKeyboardModifierKeyAsPrimary))
        {
            var key = pendingModifier;
            pendingModifier = KeyCode.None;
            yield return Info(c, c.GetElement((int)key), Pole.Positive);
        }
        foreach (var e in c.Elements.ToArray())
        {
            c.Read(e.id, out float v, out float p, out bool down, out bool _);
            if (e.elementType == ControllerElementType.Button)
            {
                if (!down) continue;
                if (c.type == ControllerType.Keyboard && ModifierKeys.Contains((KeyCode)e.id))
                {
                    if (!options.allowKeyboardModifierKeyAsPrimary) continue;
                    if (options.holdDurationToMapKeyboardModifierKeyAsPrimary > 0f) { pendingModifier = (KeyCode)e.id; modifierTime = Time.unscaledTime; continue; }
                }
                pendingModifier = KeyCode.None;
                yield return Info(c, e, Pole.Positive);
            }
            else if (c.type == ControllerType.Mouse)
            {
                if ((e.id == 0 && options.ignoreMouseXAxis) || (e.id == 1 && options.ignoreMouseYAxis) || Math.Abs(v) < 0.7f) continue;
                yield return Info(c, e, v > 0f ? Pole.Positive : Pole.Negative);
            }
            else if (Math.Abs(v) >= 0.7f && Math.Abs(p) < 0.7f) yield return Info(c, e, v > 0f ? Pole.Positive : Pole.Negative);
        }
    }

    static ControllerPollingInfo Info(Controller c, ControllerElementIdentifier e, Pole pole)
        => new ControllerPollingInfo { controller = c, elementIdentifier = e, axisPole = pole };

    void Assign(ControllerPollingInfo info)
    {
        var map = context.controllerMap;
        var action = ReInput.mapping.GetAction(context.actionId);
        bool axisElement = info.elementType == ControllerElementType.Axis;
        var assignment = new ElementAssignmentInfo { controllerMap = map, action = action, elementIdentifier = info.elementIdentifier };
        // Half of an axis unless a whole axis goes to a whole axis action; the contribution follows the asked range.
        bool fullAxis = axisElement && action.type == InputActionType.Axis && context.actionRange == AxisRange.Full;
        assignment.axisRange = fullAxis ? AxisRange.Full : !axisElement || info.axisPole == Pole.Positive ? AxisRange.Positive : AxisRange.Negative;
        assignment.axisContribution = action.type == InputActionType.Axis && context.actionRange == AxisRange.Negative ? Pole.Negative : Pole.Positive;

        var replace = context.actionElementMapToReplace;
        var conflicts = new List<ElementAssignmentConflictInfo>();
        // Only player 0's maps are searched here; Rewired's options can also check other players'
        // maps for conflicts.
        foreach (var m in ReInput.players.GetPlayer(0).controllers.maps.list)
            if (m.controller == map.controller && m.categoryId == map.categoryId)
                foreach (var e in m.items)
                    if (e != replace && e.elementIdentifierId == assignment.elementIdentifier.id && e.elementType == assignment.elementType
                        && (e.elementType == ControllerElementType.Button || e.axisRange == AxisRange.Full || assignment.axisRange == AxisRange.Full || e.axisRange == assignment.axisRange))
                        conflicts.Add(new ElementAssignmentConflictInfo { controllerMap = m, elementMap = e });

        if (conflicts.Count == 0 || ConflictFoundEvent == null) { Apply(assignment, conflicts.Count > 0 ? conflicts : null); return; }
        waitingForResponse = true;
        int mySession = session;
        Raise(ConflictFoundEvent, new ConflictFoundEventData
        {
            inputMapper = this, assignment = assignment, conflicts = conflicts.AsReadOnly(),
            responseCallback = response =>
            {
                if (mySession != session || !waitingForResponse) return; // answered already, or stopped
                waitingForResponse = false;
                switch (response)
                {
                    case ConflictResponse.Replace: Apply(assignment, conflicts); break;
                    case ConflictResponse.Add: Apply(assignment, null); break;
                    case ConflictResponse.Ignore: break; // keep listening
                    default: Stop(); break;
                }
            }
        });
    }

    void Apply(ElementAssignmentInfo a, List<ElementAssignmentConflictInfo> remove)
    {
        if (remove != null) foreach (var c in remove) c.controllerMap.DeleteElementMap(c.elementMap.id);
        var map = a.controllerMap;
        var aem = context.actionElementMapToReplace;
        if (aem == null || aem.controllerMap != map || !map.items.Contains(aem))
        {
            aem = new ActionElementMap { controllerMap = map };
            map.items.Add(aem);
        }
        aem.actionId = a.action.id;
        aem.elementIdentifierId = a.elementIdentifier.id;
        aem.elementType = a.elementType;
        aem.axisRange = a.axisRange;
        aem.axisContribution = a.axisContribution;
        aem.invert = false;
        Raise(InputMappedEvent, new InputMappedEventData { inputMapper = this, actionElementMap = aem });
        Stop();
    }

    static void Raise<T>(Action<T> handler, T data)
    {
        if (handler == null) return;
        try { handler(data); }
        catch (Exception e) { Engine.Report(e); }
    }
}
