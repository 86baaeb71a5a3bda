// Stand-in for Rewired's ReInput (the Rewired input library, not available here): players, actions, map
// categories, layouts, controllers. One player (id 0) owns the keyboard, the mouse and every joystick. What Rewired's
// editor configuration would hold (actions, categories, layouts, joysticks) the host sets ("host side" below).
// Rewired's own per-frame work (keyboard/mouse activity for the last active controller, polling listening
// InputMappers) runs on the first Rewired query of each frame; the game queries every frame via InputManager.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired;

public static class ReInput
{
    internal static Keyboard s_Keyboard;
    internal static Mouse s_Mouse;
    internal static readonly List<Joystick> s_Joysticks = new List<Joystick>();
    internal static readonly List<InputMapper> s_Listening = new List<InputMapper>();
    static Player s_Player;
    static long s_Activity;
    static int s_TickFrame;
    static Vector3 s_MousePosition;

    static ReInput() { Reset(); }

    public static bool isReady { get; set; } // host side: true after Reset; set false to play "not initialized yet"
    public static PlayerHelper players { get; private set; }
    public static MappingHelper mapping { get; private set; }
    public static Data.UserDataStore userDataStore { get; private set; }

    public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
    public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

    // ---- host side ----

    // Back to the start: no actions, map category 0 "Default", layout 0 "Default" for every controller type,
    // keyboard and mouse without maps, no joystick, no event handlers, the keyboard as last active controller.
    public static void Reset()
    {
        isReady = true;
        ControllerConnectedEvent = null;
        ControllerDisconnectedEvent = null;
        s_Listening.Clear();
        s_Joysticks.Clear();
        s_Activity = 0;
        s_TickFrame = -1;
        s_MousePosition = Input.mousePosition;
        ControllerMap.s_NextId = 0;
        ActionElementMap.s_NextId = 0;
        mapping = new MappingHelper();
        s_Keyboard = new Keyboard();
        s_Mouse = new Mouse();
        s_Player = new Player();
        players = new PlayerHelper();
        userDataStore = new Data.UserDataStore();
    }

    // Defines an action (replacing one with the same id). Descriptive names default to the name.
    public static InputAction AddAction(int id, string name, InputActionType type, string descriptiveName = null,
        string positiveDescriptiveName = null, string negativeDescriptiveName = null)
    {
        var a = new InputAction(id, name, type, descriptiveName, positiveDescriptiveName, negativeDescriptiveName);
        mapping.actions.RemoveAll(x => x.id == id);
        mapping.actions.Add(a);
        return a;
    }

    // Defines (or renames) a map category.
    public static InputMapCategory AddMapCategory(int id, string name)
    {
        mapping.categories.RemoveAll(c => c.id == id);
        mapping.categories.Add(new InputMapCategory(id, name));
        return mapping.categories[^1];
    }

    // Defines (or renames) a layout of one controller type, e.g. AddLayout(ControllerType.Keyboard, 0, "QWERTY").
    public static InputLayout AddLayout(ControllerType type, int id, string name)
    {
        var list = mapping.Layouts(type);
        list.RemoveAll(l => l.id == id);
        list.Add(new InputLayout(id, name));
        return list[^1];
    }

    // Connects a joystick (lowest free id) and assigns it to player 0: its default maps (XML, as Rewired's editor
    // configuration would give) are added, then the user data store loads what was saved for this hardware
    // type, then ControllerConnectedEvent is raised. Elements default to the gamepad list in Controllers.cs.
    public static Joystick AddJoystick(string name, Guid hardwareTypeGuid, IEnumerable<string> defaultMapsXml = null,
        IEnumerable<ControllerElementIdentifier> elements = null)
    {
        int id = 0;
        while (s_Joysticks.Any(j => j.id == id)) id++;
        var joystick = new Joystick(id, name, hardwareTypeGuid, elements);
        s_Joysticks.Add(joystick);
        foreach (var xml in defaultMapsXml ?? Enumerable.Empty<string>())
            if (!s_Player.controllers.maps.AddMapFromXml(ControllerType.Joystick, id, xml))
                Debug.LogError("Rewired: a default map of joystick " + name + " could not be added.");
        userDataStore.LoadControllerMaps(joystick);
        ControllerConnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(joystick));
        return joystick;
    }

    // Disconnects a joystick: its maps go, ControllerDisconnectedEvent is raised.
    public static void RemoveJoystick(Joystick joystick)
    {
        if (!s_Joysticks.Remove(joystick)) return;
        s_Player.controllers.maps.list.RemoveAll(m => m.controller == joystick);
        ControllerDisconnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(joystick));
    }

    // ---- internal ----

    internal static IEnumerable<Controller> AllControllers
    {
        get
        {
            yield return s_Keyboard;
            yield return s_Mouse;
            foreach (var j in s_Joysticks) yield return j;
        }
    }

    internal static Controller GetController(ControllerType type, int id)
        => AllControllers.FirstOrDefault(c => c.type == type && c.id == id);

    internal static void MarkActive(Controller c) => c.lastActive = ++s_Activity;

    // Once per frame: keyboard and mouse activity, then the listening InputMappers.
    internal static void Tick()
    {
        if (s_TickFrame == Time.frameCount) return;
        s_TickFrame = Time.frameCount;
        if (Keyboard.Keys.Any(k => Input.GetKeyDown((KeyCode)k.id))) MarkActive(s_Keyboard);
        bool mouse = Input.mousePosition != s_MousePosition || Mouse.AxisNames.Any(a => Input.GetAxis(a) != 0f);
        for (int b = 0; b < 7 && !mouse; b++) mouse = Input.GetMouseButtonDown(b);
        if (mouse) MarkActive(s_Mouse);
        s_MousePosition = Input.mousePosition;
        foreach (var mapper in s_Listening.ToArray()) mapper.Poll();
    }

    public sealed class PlayerHelper
    {
        internal PlayerHelper() { }
        public Player GetPlayer(int playerId) => playerId == 0 ? s_Player : null;
    }

    public sealed class MappingHelper
    {
        internal readonly List<InputAction> actions = new List<InputAction>();
        internal readonly List<InputMapCategory> categories = new List<InputMapCategory> { new InputMapCategory(0, "Default") };
        readonly Dictionary<ControllerType, List<InputLayout>> layouts = new Dictionary<ControllerType, List<InputLayout>>();

        internal MappingHelper() { }

        internal List<InputLayout> Layouts(ControllerType type)
        {
            if (!layouts.TryGetValue(type, out var list)) layouts[type] = list = new List<InputLayout> { new InputLayout(0, "Default") };
            return list;
        }

        public IEnumerable<InputLayout> KeyboardLayouts => Layouts(ControllerType.Keyboard).ToArray();
        public InputLayout GetLayout(ControllerType controllerType, int id) => Layouts(controllerType).FirstOrDefault(l => l.id == id);
        public InputLayout GetLayout(ControllerType controllerType, string name) => Layouts(controllerType).FirstOrDefault(l => l.name == name);
        public InputMapCategory GetMapCategory(string name) => categories.FirstOrDefault(c => c.name == name);
        public InputAction GetAction(int id) => actions.FirstOrDefault(a => a.id == id);
        public InputAction GetAction(string name) => actions.FirstOrDefault(a => a.name == name);
    }
}
