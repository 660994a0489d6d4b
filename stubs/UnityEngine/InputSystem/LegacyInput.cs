// Stand-in for the legacy UnityEngine.Input, KeyCode and Touch: they read the Input System's keyboard, mouse and
// first gamepad (the same devices the host presses through InputHost).
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Quote = 39,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6,
        Alpha7,
        Alpha8,
        Alpha9,
        Semicolon = 59,
        Equals = 61,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        BackQuote = 96,
        A = 97,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        Delete = 127,
        Keypad0 = 256,
        Keypad1,
        Keypad2,
        Keypad3,
        Keypad4,
        Keypad5,
        Keypad6,
        Keypad7,
        Keypad8,
        Keypad9,
        KeypadPeriod,
        KeypadDivide,
        KeypadMultiply,
        KeypadMinus,
        KeypadPlus,
        KeypadEnter,
        KeypadEquals,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Insert,
        Home,
        End,
        PageUp,
        PageDown,
        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        F10,
        F11,
        F12,
        Numlock = 300,
        CapsLock,
        ScrollLock,
        RightShift,
        LeftShift,
        RightControl,
        LeftControl,
        RightAlt,
        LeftAlt,
        Mouse0 = 323,
        Mouse1,
        Mouse2,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        private static readonly Dictionary<KeyCode, Key> keyNames = new Dictionary<KeyCode, Key>
        {
            { KeyCode.Return, Key.Enter },
            { KeyCode.BackQuote, Key.Backquote },
            { KeyCode.KeypadPeriod, Key.NumpadPeriod },
            { KeyCode.KeypadDivide, Key.NumpadDivide },
            { KeyCode.KeypadMultiply, Key.NumpadMultiply },
            { KeyCode.KeypadMinus, Key.NumpadMinus },
            { KeyCode.KeypadPlus, Key.NumpadPlus },
            { KeyCode.KeypadEnter, Key.NumpadEnter },
            { KeyCode.KeypadEquals, Key.NumpadEquals },
            { KeyCode.Numlock, Key.NumLock },
            { KeyCode.LeftControl, Key.LeftCtrl },
            { KeyCode.RightControl, Key.RightCtrl },
        };

        public static bool GetKey(KeyCode key) => Control(key)?.isPressed ?? false;

        public static bool GetKeyDown(KeyCode key) => Control(key)?.wasPressedThisFrame ?? false;

        public static bool GetKeyUp(KeyCode key) => Control(key)?.wasReleasedThisFrame ?? false;

        public static bool GetMouseButton(int button) => MouseButton(button)?.isPressed ?? false;

        public static bool GetMouseButtonDown(int button) => MouseButton(button)?.wasPressedThisFrame ?? false;

        public static bool GetMouseButtonUp(int button) => MouseButton(button)?.wasReleasedThisFrame ?? false;

        public static bool anyKey => Keyboard.current != null && Keyboard.current.anyKey.isPressed || AnyMouseButton(b => b.isPressed);

        public static bool anyKeyDown => Keyboard.current != null && Keyboard.current.anyKey.wasPressedThisFrame || AnyMouseButton(b => b.wasPressedThisFrame);

        public static Vector3 mousePosition => Mouse.current == null ? Vector3.zero : (Vector3)Mouse.current.position.ReadValue();

        public static Vector2 mouseScrollDelta => Mouse.current == null ? Vector2.zero : Mouse.current.scroll.ReadValue();

        public static bool mousePresent => Mouse.current != null;

        public static int touchCount => 0;

        public static Touch[] touches => new Touch[0];

        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");

        /// <summary>The default input manager's axes: Horizontal/Vertical (arrows, WASD, left stick), Mouse X/Y,
        /// Mouse ScrollWheel. Values are raw (no smoothing).</summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static float GetAxisRaw(string axisName)
        {
            Keyboard k = Keyboard.current;
            Gamepad pad = Gamepad.current;
            switch (axisName)
            {
                case "Horizontal":
                    return Clamp(KeyAxis(k, Key.LeftArrow, Key.RightArrow) + KeyAxis(k, Key.A, Key.D) + (pad?.leftStick.x.ReadValue() ?? 0f));
                case "Vertical":
                    return Clamp(KeyAxis(k, Key.DownArrow, Key.UpArrow) + KeyAxis(k, Key.S, Key.W) + (pad?.leftStick.y.ReadValue() ?? 0f));
                case "Mouse X":
                    return (Mouse.current?.delta.x.ReadValue() ?? 0f) * 0.1f;
                case "Mouse Y":
                    return (Mouse.current?.delta.y.ReadValue() ?? 0f) * 0.1f;
                case "Mouse ScrollWheel":
                    return (Mouse.current?.scroll.y.ReadValue() ?? 0f) * 0.1f;
                default:
                    throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            }
        }

        /// <summary>The default input manager's buttons: Fire1 (left ctrl, mouse 0), Fire2, Fire3, Jump, Submit, Cancel.</summary>
        public static bool GetButton(string buttonName) => Buttons(buttonName, b => b.isPressed);

        public static bool GetButtonDown(string buttonName) => Buttons(buttonName, b => b.wasPressedThisFrame);

        public static bool GetButtonUp(string buttonName) => Buttons(buttonName, b => b.wasReleasedThisFrame);

        private static bool Buttons(string buttonName, Func<ButtonControl, bool> test)
        {
            KeyCode[] keys;
            switch (buttonName)
            {
                case "Fire1": keys = new[] { KeyCode.LeftControl, KeyCode.Mouse0 }; break;
                case "Fire2": keys = new[] { KeyCode.LeftAlt, KeyCode.Mouse1 }; break;
                case "Fire3": keys = new[] { KeyCode.LeftShift, KeyCode.Mouse2 }; break;
                case "Jump": keys = new[] { KeyCode.Space }; break;
                case "Submit": keys = new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.Space }; break;
                case "Cancel": keys = new[] { KeyCode.Escape }; break;
                default: throw new ArgumentException("Input Button " + buttonName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            }
            foreach (KeyCode key in keys)
            {
                ButtonControl b = Control(key);
                if (b != null && test(b))
                {
                    return true;
                }
            }
            return false;
        }

        private static float KeyAxis(Keyboard k, Key negative, Key positive) => k == null ? 0f : (k[positive].isPressed ? 1f : 0f) - (k[negative].isPressed ? 1f : 0f);

        private static float Clamp(float v) => Mathf.Clamp(v, -1f, 1f);

        private static ButtonControl Control(KeyCode code)
        {
            if (code >= KeyCode.Mouse0 && code <= KeyCode.Mouse2)
            {
                return MouseButton(code - KeyCode.Mouse0);
            }
            if (Keyboard.current == null || code == KeyCode.None)
            {
                return null;
            }
            if (!keyNames.TryGetValue(code, out Key key))
            {
                string name = code.ToString().Replace("Alpha", "Digit").Replace("Keypad", "Numpad");
                if (!Enum.TryParse(name, out key))
                {
                    return null;
                }
            }
            return Keyboard.current[key];
        }

        private static ButtonControl MouseButton(int button)
        {
            Mouse m = Mouse.current;
            switch (button)
            {
                case 0: return m?.leftButton;
                case 1: return m?.rightButton;
                case 2: return m?.middleButton;
                default: return null;
            }
        }

        private static bool AnyMouseButton(Func<ButtonControl, bool> test)
        {
            for (int i = 0; i < 3; i++)
            {
                ButtonControl b = MouseButton(i);
                if (b != null && test(b))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
