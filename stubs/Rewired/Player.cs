// Stand-in for Rewired's Player, its controller and map helpers and InputBehavior (the Rewired input library, not
// available here). Not the game's own global Player class. Every controller is assigned to player 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Rewired;

/// <summary>
/// Player answers each button or axis query by walking all enabled maps in its single map list,
/// reading every element bound to the action through that element's controller and combining the
/// results. The action is held when any element is held, value and raw take the reading of largest
/// magnitude, and down and up come from the current and previous readings. A per-action timer,
/// updated at most once per frame, tracks how long the action has been held so that timed presses
/// can be detected. ControllerHelper lists the controllers that ReInput holds. Its MapHelper keeps
/// the maps, and AddMap and AddMapFromXml first remove any map for the same controller, category
/// and layout.
/// </summary>
public sealed class Player
{
    struct ActionState { public bool held, down, up; public float value, raw; }
    sealed class Timer { public int frame = -1; public bool held; public float start, duration = -1f, previousDuration = -1f; }
    readonly Dictionary<int, Timer> timers = new Dictionary<int, Timer>();

    internal Player() { }

    public ControllerHelper controllers { get; } = new ControllerHelper();

    public bool GetButton(string actionName) => Evaluate(actionName).held;
    public bool GetButtonDown(string actionName) => Evaluate(actionName).down;
    public bool GetButtonUp(string actionName) => Evaluate(actionName).up;
    // Processed value: axis elements scaled by the InputBehavior sensitivities (no smoothing).
    public float GetAxis(string actionName) => Evaluate(actionName).value;
    public float GetAxisRaw(string actionName) => Evaluate(actionName).raw;

    // True on the one frame where the button, held since it went down, reaches `time` seconds (unscaled time).
    public bool GetButtonTimedPressDown(string actionName, float time)
    {
        var a = ReInput.mapping.GetAction(actionName);
        if (a == null) return false;
        Evaluate(actionName);
        var t = timers[a.id];
        return t.held && t.duration >= time && t.previousDuration < time;
    }

    // Over every enabled map: held when any bound element is; the value is the one of largest magnitude.
    ActionState Evaluate(string actionName)
    {
        ReInput.Tick();
        var r = new ActionState();
        var action = ReInput.mapping.GetAction(actionName);
        if (action == null) return r;
        var behavior = controllers.maps.InputBehaviors.FirstOrDefault() ?? new InputBehavior();
        bool previouslyHeld = false, anyDown = false, anyUp = false;
        foreach (var map in controllers.maps.list)
        {
            if (!map.enabled) continue;
            foreach (var e in map.items)
            {
                if (e.actionId != action.id) continue;
                map.controller.Read(e.elementIdentifierId, out float v, out float p, out bool down, out bool up);
                float scale = 1f;
                bool held, wasHeld;
                if (e.elementType == ControllerElementType.Axis)
                {
                    if (e.invert) { v = -v; p = -p; }
                    v = Shape(e, v); p = Shape(e, p);
                    held = Math.Abs(v) >= 0.5f; wasHeld = Math.Abs(p) >= 0.5f;
                    down = held && !wasHeld; up = !held && wasHeld;
                    scale = behavior.Sensitivity(map.controllerType, e.elementIdentifierId);
                }
                else
                {
                    held = v != 0f; wasHeld = p != 0f;
                    v = held ? (e.axisContribution == Pole.Negative ? -1f : 1f) : 0f;
                }
                r.held |= held; previouslyHeld |= wasHeld; anyDown |= down; anyUp |= up;
                if (Math.Abs(v) > Math.Abs(r.raw)) r.raw = v;
                if (Math.Abs(v * scale) > Math.Abs(r.value)) r.value = v * scale;
            }
        }
        r.down = anyDown && !previouslyHeld;
        r.up = anyUp && !r.held;
        UpdateTimer(action.id, r);
        return r;
    }

    static float Shape(ActionElementMap e, float x)
    {
        float sign = e.axisContribution == Pole.Negative ? -1f : 1f;
        return sign * (e.axisRange == AxisRange.Positive ? Math.Max(x, 0f) : e.axisRange == AxisRange.Negative ? Math.Max(-x, 0f) : x);
    }

    void UpdateTimer(int actionId, ActionState s)
    {
        if (!timers.TryGetValue(actionId, out var t)) timers[actionId] = t = new Timer();
        if (t.frame == Time.frameCount) return;
        t.frame = Time.frameCount;
        t.previousDuration = t.held ? t.duration : -1f;
        if (s.held && (!t.held || s.down)) { t.start = Time.unscaledTime; t.previousDuration = -1f; }
        t.held = s.held;
        t.duration = s.held ? Time.unscaledTime - t.start : -1f;
    }

    public sealed class ControllerHelper
    {
        internal ControllerHelper() { maps = new MapHelper(); }

        public MapHelper maps { get; }
        public IEnumerable<Controller> Controllers => ReInput.AllControllers.ToArray();
        public int joystickCount => ReInput.s_Joysticks.Count;
        public IList<Joystick> Joysticks => ReInput.s_Joysticks.ToArray();

        public Controller GetController(ControllerType type, int controllerId) => ReInput.GetController(type, controllerId);

        // The controller whose input changed last (the keyboard until another one is used).
        public Controller GetLastActiveController() => GetLastActiveController<Controller>();
        public T GetLastActiveController<T>() where T : Controller
        {
            ReInput.Tick();
            return ReInput.AllControllers.OfType<T>().Where(c => c.lastActive >= 0).OrderByDescending(c => c.lastActive).FirstOrDefault();
        }

        public sealed class MapHelper
        {
            internal readonly List<ControllerMap> list = new List<ControllerMap>();

            public IList<InputBehavior> InputBehaviors { get; } = new List<InputBehavior> { new InputBehavior() };

            public IEnumerable<ControllerMap> GetAllMaps() => list.ToArray();
            public IEnumerable<ControllerMap> GetAllMaps(ControllerType controllerType) => list.Where(m => m.controllerType == controllerType).ToArray();
            public IEnumerable<ControllerMap> GetMaps(Controller controller) => list.Where(m => m.controller == controller).ToArray();
            public IEnumerable<ControllerMap> GetMapsInCategory(ControllerType controllerType, int controllerId, int categoryId)
                => list.Where(m => m.controllerType == controllerType && m.controllerId == controllerId && m.categoryId == categoryId).ToArray();
            public IEnumerable<ControllerMap> GetMapsInCategory(ControllerType controllerType, int controllerId, string categoryName)
            {
                var category = ReInput.mapping.GetMapCategory(categoryName);
                return category == null ? Array.Empty<ControllerMap>() : GetMapsInCategory(controllerType, controllerId, category.id);
            }

            // Adds a copy of the map for the controller, replacing its map of the same category and layout.
            public void AddMap(Controller controller, ControllerMap map)
            {
                if (controller == null || map == null) { Debug.LogError("Rewired: AddMap needs a controller and a map."); return; }
                Put(map.CopyFor(controller));
            }

            // Reads a map in the XML form described in Maps.cs; false when the controller isn't there or the XML is bad.
            public bool AddMapFromXml(ControllerType controllerType, int controllerId, string xml)
            {
                var controller = ReInput.GetController(controllerType, controllerId);
                if (controller == null) return false;
                try { Put(ControllerMap.FromXml(XElement.Parse(xml), controller)); return true; }
                catch (Exception e) when (e is FormatException || e is System.Xml.XmlException || e is ArgumentException)
                {
                    Debug.LogError("Rewired: could not read the controller map XML: " + e.Message);
                    return false;
                }
            }

            // Removes the map with this (runtime) map id from the controller.
            public bool RemoveMap(ControllerType controllerType, int controllerId, int mapId)
                => list.RemoveAll(m => m.controllerType == controllerType && m.controllerId == controllerId && m.id == mapId) > 0;

            // Every map category counts as user-assignable here, so both forms remove every map.
            public void ClearAllMaps(bool userAssignableOnly) => list.Clear();

            public void SetMapsEnabled(bool state, string categoryName)
            {
                var category = ReInput.mapping.GetMapCategory(categoryName);
                if (category == null) return;
                foreach (var m in list) if (m.categoryId == category.id) m.enabled = state;
            }

            internal void Put(ControllerMap map)
            {
                list.RemoveAll(m => m.controller == map.controller && m.categoryId == map.categoryId && m.layoutId == map.layoutId);
                list.Add(map);
            }
        }
    }
}

// Axis sensitivities applied to GetAxis (not GetAxisRaw); one behavior serves every action.
public sealed class InputBehavior
{
    public float mouseXYAxisSensitivity { get; set; } = 1f;
    public float mouseOtherAxisSensitivity { get; set; } = 1f;
    public float joystickAxisSensitivity { get; set; } = 1f;
    public float customControllerAxisSensitivity { get; set; } = 1f;

    internal float Sensitivity(ControllerType type, int elementId) => type switch
    {
        ControllerType.Mouse => elementId <= 1 ? mouseXYAxisSensitivity : mouseOtherAxisSensitivity,
        ControllerType.Joystick => joystickAxisSensitivity,
        ControllerType.Custom => customControllerAxisSensitivity,
        _ => 1f
    };
}
