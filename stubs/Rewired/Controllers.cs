// Stand-in for Rewired's controllers and their elements (the Rewired input library, not available here):
// Keyboard and Mouse read UnityEngine.Input; a Joystick holds a state the host sets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Rewired;

public enum ControllerType { Keyboard = 0, Mouse = 1, Joystick = 2, Custom = 20 }
public enum ControllerElementType { Axis = 0, Button = 1 }
public enum AxisRange { Full = 0, Positive = 1, Negative = 2 }
public enum Pole { Positive = 0, Negative = 1 }

// One element (button or axis) of a controller; positiveName/negativeName name the halves of an axis.
public sealed class ControllerElementIdentifier
{
    public int id { get; }
    public string name { get; }
    public string positiveName { get; }
    public string negativeName { get; }
    public ControllerElementType elementType { get; }

    public ControllerElementIdentifier(int id, string name, ControllerElementType elementType, string positiveName = null, string negativeName = null)
    {
        this.id = id; this.name = name; this.elementType = elementType;
        bool axis = elementType == ControllerElementType.Axis;
        this.positiveName = positiveName ?? (axis ? name + " +" : name);
        this.negativeName = negativeName ?? (axis ? name + " -" : name);
    }
}

public abstract class Controller
{
    readonly Dictionary<int, ControllerElementIdentifier> elements;
    internal long lastActive = -1; // activity stamp (ReInput.MarkActive); -1 = never active

    protected Controller(ControllerType type, int id, string name, Guid hardwareTypeGuid, IEnumerable<ControllerElementIdentifier> elements)
    {
        this.type = type; this.id = id; this.name = name; this.hardwareTypeGuid = hardwareTypeGuid;
        this.elements = elements.ToDictionary(e => e.id);
    }

    public int id { get; }
    public string name { get; }
    public ControllerType type { get; }
    public Guid hardwareTypeGuid { get; }

    internal IEnumerable<ControllerElementIdentifier> Elements => elements.Values;
    internal ControllerElementIdentifier GetElement(int elementId) => elements.TryGetValue(elementId, out var e) ? e : null;
    internal ControllerElementIdentifier GetElement(string elementName) => elements.Values.FirstOrDefault(e => e.name == elementName);

    // The element's value now and at the previous frame (buttons 0 or 1), and whether a button went
    // down or up this frame.
    internal abstract void Read(int elementId, out float value, out float previous, out bool down, out bool up);

    internal static void ReadKey(KeyCode key, out float value, out float previous, out bool down, out bool up)
    {
        bool held = Input.GetKey(key);
        down = Input.GetKeyDown(key); up = Input.GetKeyUp(key);
        value = held ? 1f : 0f;
        previous = !down && (held || up) ? 1f : 0f;
    }
}

// Element ids are the UnityEngine.KeyCode values; names are the key names spaced out ("Left Shift", "7").
public sealed class Keyboard : Controller
{
    internal static readonly ControllerElementIdentifier[] Keys = Enum.GetValues(typeof(KeyCode)).Cast<KeyCode>()
        .Where(k => k != KeyCode.None && k < KeyCode.Mouse0)
        .Select(k => new ControllerElementIdentifier((int)k, KeyName(k), ControllerElementType.Button)).ToArray();

    internal Keyboard() : base(ControllerType.Keyboard, 0, "Keyboard", Guid.Empty, Keys) { lastActive = 0; }

    static string KeyName(KeyCode k)
    {
        string s = k.ToString();
        return s.StartsWith("Alpha") ? s.Substring(5) : Regex.Replace(s, "(?<=[a-z])(?=[A-Z0-9])", " ");
    }

    internal override void Read(int elementId, out float value, out float previous, out bool down, out bool up)
        => ReadKey((KeyCode)elementId, out value, out previous, out down, out up);
}

// Elements: axes 0 "Mouse Horizontal" (Input axis "Mouse X"), 1 "Mouse Vertical" ("Mouse Y"), 2 "Mouse Wheel"
// ("Mouse ScrollWheel"); buttons 3 "Left Mouse Button", 4 "Right Mouse Button", 5-9 "Mouse Button 3"-"7" (mouse button id - 3).
public sealed class Mouse : Controller
{
    internal static readonly string[] AxisNames = { "Mouse X", "Mouse Y", "Mouse ScrollWheel" };

    internal Mouse() : base(ControllerType.Mouse, 0, "Mouse", Guid.Empty, new[]
    {
        new ControllerElementIdentifier(0, "Mouse Horizontal", ControllerElementType.Axis, "Mouse Right", "Mouse Left"),
        new ControllerElementIdentifier(1, "Mouse Vertical", ControllerElementType.Axis, "Mouse Up", "Mouse Down"),
        new ControllerElementIdentifier(2, "Mouse Wheel", ControllerElementType.Axis, "Mouse Wheel Up", "Mouse Wheel Down"),
    }.Concat(Enumerable.Range(0, 7).Select(b => new ControllerElementIdentifier(3 + b,
        b == 0 ? "Left Mouse Button" : b == 1 ? "Right Mouse Button" : "Mouse Button " + (b + 1), ControllerElementType.Button))))
    { }

    internal override void Read(int elementId, out float value, out float previous, out bool down, out bool up)
    {
        if (elementId >= 3) { ReadKey(KeyCode.Mouse0 + (elementId - 3), out value, out previous, out down, out up); return; }
        value = previous = Input.GetAxis(AxisNames[elementId]); // a mouse axis is a delta: no edges
        down = up = false;
    }
}

// A gamepad. Default elements: 0 "Left Stick X", 1 "Left Stick Y", 2 "Right Stick X",
// 3 "Right Stick Y", 4 "Left Trigger", 5 "Right Trigger" (axes); 6 "A", 7 "B", 8 "X", 9 "Y", 10 "Left Shoulder",
// 11 "Right Shoulder", 12 "Back", 13 "Start", 14 "Left Stick Button", 15 "Right Stick Button", 16 "D-Pad Up",
// 17 "D-Pad Right", 18 "D-Pad Down", 19 "D-Pad Left", 20 "Guide" (buttons). The host may give its own list.
public sealed class Joystick : Controller
{
    sealed class State { public float value, previous; public int changedFrame = -1, downFrame = -1, upFrame = -1; }
    readonly Dictionary<int, State> state = new Dictionary<int, State>();

    internal Joystick(int id, string name, Guid hardwareTypeGuid, IEnumerable<ControllerElementIdentifier> elements)
        : base(ControllerType.Joystick, id, name, hardwareTypeGuid, elements ?? DefaultElements()) { }

    internal static IEnumerable<ControllerElementIdentifier> DefaultElements()
    {
        string[] axes = { "Left Stick X", "Left Stick Y", "Right Stick X", "Right Stick Y", "Left Trigger", "Right Trigger" };
        string[] pos = { "Left Stick Right", "Left Stick Up", "Right Stick Right", "Right Stick Up", null, null };
        string[] neg = { "Left Stick Left", "Left Stick Down", "Right Stick Left", "Right Stick Down", null, null };
        string[] buttons = { "A", "B", "X", "Y", "Left Shoulder", "Right Shoulder", "Back", "Start", "Left Stick Button",
            "Right Stick Button", "D-Pad Up", "D-Pad Right", "D-Pad Down", "D-Pad Left", "Guide" };
        for (int i = 0; i < axes.Length; i++) yield return new ControllerElementIdentifier(i, axes[i], ControllerElementType.Axis, pos[i], neg[i]);
        for (int i = 0; i < buttons.Length; i++) yield return new ControllerElementIdentifier(axes.Length + i, buttons[i], ControllerElementType.Button);
    }

    // ---- host side: hold/release a button, move an axis (-1..1), by element id or name ----
    // A change made during Engine.Step shows from this frame on, one made between frames from the next frame;
    // a press shows as "down" and a release as "up" in that frame only.
    public void SetButton(int elementId, bool held) => Set(elementId, held ? 1f : 0f);
    public void SetButton(string elementName, bool held) => SetButton(ElementId(elementName), held);
    public void SetAxis(int elementId, float value) => Set(elementId, Mathf.Clamp(value, -1f, 1f));
    public void SetAxis(string elementName, float value) => SetAxis(ElementId(elementName), value);

    int ElementId(string elementName) => (GetElement(elementName) ?? throw new ArgumentException("No joystick element named " + elementName)).id;

    void Set(int elementId, float value)
    {
        var element = GetElement(elementId) ?? throw new ArgumentException("No joystick element with id " + elementId);
        int frame = Engine.IsInStep ? Time.frameCount : Time.frameCount + 1;
        if (!state.TryGetValue(elementId, out var s)) state[elementId] = s = new State();
        if (s.changedFrame != frame) { s.previous = s.value; s.changedFrame = frame; }
        bool button = element.elementType == ControllerElementType.Button;
        if (button && value != 0f && s.value == 0f) s.downFrame = frame;
        if (button && value == 0f && s.value != 0f) s.upFrame = frame;
        if (value != s.value && Math.Abs(value) >= (button ? 0.5f : 0.2f)) ReInput.MarkActive(this);
        s.value = value;
    }

    internal override void Read(int elementId, out float value, out float previous, out bool down, out bool up)
    {
        int frame = Time.frameCount;
        state.TryGetValue(elementId, out var s);
        value = s?.value ?? 0f;
        previous = s != null && s.changedFrame == frame ? s.previous : value;
        down = s != null && s.downFrame == frame;
        up = s != null && s.upFrame == frame;
    }
}

public sealed class ControllerStatusChangedEventArgs : EventArgs
{
    internal ControllerStatusChangedEventArgs(Controller controller) { this.controller = controller; }
    public Controller controller { get; }
}
