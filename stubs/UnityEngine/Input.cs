// Stand-in for Unity's Input: keys, axes and the mouse as state that the host sets between frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, LeftCommand = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition;

        // ---- setters for the host: a change shows in the next frame; "down"/"up" last that one frame ----
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) { if (held.Add(key)) down.Add(key); }
            else if (held.Remove(key)) up.Add(key);
        }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
        }
        internal static void ResetState()
        {
            held.Clear(); down.Clear(); up.Clear(); axes.Clear();
            mousePosition = Vector3.zero;
        }

        // ---- Unity API ----
        public static bool GetKeyDown(string name) { return down.Contains(KeyOf(name)); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
        /// <summary>
        /// An axis never passed to SetAxis reads as 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

        static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>
        {
            { "space", KeyCode.Space }, { "escape", KeyCode.Escape }, { "return", KeyCode.Return }, { "enter", KeyCode.KeypadEnter },
            { "tab", KeyCode.Tab }, { "backspace", KeyCode.Backspace }, { "delete", KeyCode.Delete },
            { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
            { "left shift", KeyCode.LeftShift }, { "right shift", KeyCode.RightShift }, { "left ctrl", KeyCode.LeftControl },
            { "right ctrl", KeyCode.RightControl }, { "left alt", KeyCode.LeftAlt }, { "right alt", KeyCode.RightAlt },
        };
        // Unity key names: "a", "1", "space", "left shift", "f1", "mouse 0", "[1]" ...
        static KeyCode KeyOf(string name)
        {
            name = name.ToLowerInvariant();
            KeyCode k;
            if (names.TryGetValue(name, out k)) return k;
            if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return KeyCode.A + (name[0] - 'a');
            if (name.Length == 1 && name[0] >= '0' && name[0] <= '9') return KeyCode.Alpha0 + (name[0] - '0');
            if (name.Length == 3 && name[0] == '[' && char.IsDigit(name[1])) return KeyCode.Keypad0 + (name[1] - '0');
            if (name.StartsWith("mouse ")) return KeyCode.Mouse0 + int.Parse(name.Substring(6));
            int f;
            if (name.StartsWith("f") && int.TryParse(name.Substring(1), out f) && f >= 1 && f <= 15) return KeyCode.F1 + (f - 1);
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
