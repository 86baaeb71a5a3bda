// Stand-in for UnityEngine's Input and KeyCode (Unity engine, not available here): reads a state the host sets.
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32, Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47, Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57, Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96, A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122, Delete = 127, Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293, Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, RightCommand = 309, LeftCommand = 310, LeftWindows = 311, RightWindows = 312, Print = 316, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329, JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334, JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339, JoystickButton10 = 340, JoystickButton11 = 341, JoystickButton12 = 342, JoystickButton13 = 343, JoystickButton14 = 344, JoystickButton15 = 345, JoystickButton16 = 346, JoystickButton17 = 347, JoystickButton18 = 348, JoystickButton19 = 349 }

public static class Input
{
    static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
    static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
    static readonly HashSet<string> s_ButtonsHeld = new HashSet<string>(), s_ButtonsDown = new HashSet<string>(), s_ButtonsUp = new HashSet<string>();

    public static Vector3 mousePosition { get; private set; }
    /// <summary>
    /// Nothing sets the scroll delta, so it stays zero, whereas Unity reports the wheel's motion.
    /// </summary>
    public static Vector2 mouseScrollDelta { get; private set; }
    /// <summary>
    /// Typed characters are never added, so this stays empty, whereas Unity holds the characters
    /// typed this frame.
    /// </summary>
    public static string inputString { get; private set; } = "";
    public static bool anyKeyDown => s_Down.Count > 0 || s_ButtonsDown.Count > 0;

    // ---- host side ----
    // Holds or releases a key; a press counts as "down this frame", a release as "up this frame".
    public static void SetKey(KeyCode key, bool held)
    {
        if (held) { if (s_Held.Add(key)) s_Down.Add(key); }
        else if (s_Held.Remove(key)) s_Up.Add(key);
    }
    public static void SetMouseButton(int button, bool held) => SetKey(KeyCode.Mouse0 + button, held);
    public static void SetAxis(string name, float value) => s_Axes[name] = value;
    public static void SetMousePosition(Vector3 position) => mousePosition = position;
    internal static void EndFrame()
    {
        s_Down.Clear(); s_Up.Clear(); s_ButtonsDown.Clear(); s_ButtonsUp.Clear();
        mouseScrollDelta = Vector2.zero;
        inputString = "";
    }
    internal static void ResetState()
    {
        s_Held.Clear(); s_Axes.Clear(); s_ButtonsHeld.Clear();
        EndFrame();
        mousePosition = Vector3.zero;
    }

    // ---- game side ----
    public static bool GetKey(KeyCode key) => s_Held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
    public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    /// <summary>
    /// An axis the host never set gives 0 here, while Unity throws an ArgumentException for one
    /// missing from its Input Manager.
    /// </summary>
    public static float GetAxis(string name) => s_Axes.TryGetValue(name, out var v) ? v : name == "Mouse ScrollWheel" ? mouseScrollDelta.y : 0f;
}
