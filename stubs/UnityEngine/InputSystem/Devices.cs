// Stand-in for the Input System's devices (InputDevice, Keyboard, Mouse, Gamepad): a keyboard and a mouse are
// always there; gamepads only when the host adds one (InputHost.AddGamepad or InputSystem.AddDevice).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class InputDevice : InputControl
    {
        private static int nextDeviceId = 1;

        public InputDevice() : this("device")
        {
        }

        protected InputDevice(string name) : base(name)
        {
            deviceId = nextDeviceId++;
            layout = GetType().Name;
        }

        public int deviceId { get; }

        public bool added => InputSystem.devices.Contains(this);

        public bool enabled { get; internal set; } = true;

        public double lastUpdateTime { get; internal set; }

        public bool wasUpdatedThisFrame { get; internal set; }

        public virtual void MakeCurrent()
        {
        }

        internal virtual void OnRemoved()
        {
        }

        public override object ReadValueAsObject() => null;

        internal override void Sample()
        {
            base.Sample();
            wasUpdatedThisFrame = allControls.Any(c => c.IsActuated() || c is AxisControl a && a.previous != 0f);
            if (wasUpdatedThisFrame)
            {
                lastUpdateTime = Time.unscaledTimeAsDouble;
            }
        }
    }

    public class Keyboard : InputDevice
    {
        private readonly KeyControl[] keys;

        public Keyboard() : base("Keyboard")
        {
            Key[] all = ((Key[])Enum.GetValues(typeof(Key))).Where(k => k != Key.None).Distinct().ToArray();
            keys = new KeyControl[all.Max(k => (int)k) + 1];
            foreach (Key k in all)
            {
                keys[(int)k] = Add(new KeyControl(k));
            }
            anyKey = Add(new AnyKeyControl(this));
        }

        private static Keyboard currentValue;

        public static Keyboard current
        {
            get
            {
                InputSystem.Init();
                return currentValue;
            }
            internal set => currentValue = value;
        }

        public KeyControl this[Key key] => key == Key.None || (int)key >= keys.Length ? throw new ArgumentOutOfRangeException(nameof(key)) : keys[(int)key];

        public IReadOnlyList<KeyControl> allKeys => keys.Where(k => k != null).ToList();

        public ButtonControl anyKey { get; }

        public KeyControl escapeKey => this[Key.Escape];

        public KeyControl enterKey => this[Key.Enter];

        public KeyControl spaceKey => this[Key.Space];

        public override void MakeCurrent() => current = this;

        internal override void OnRemoved()
        {
            if (current == this)
            {
                current = null;
            }
        }

        private sealed class AnyKeyControl : ButtonControl
        {
            private readonly Keyboard keyboard;

            internal AnyKeyControl(Keyboard keyboard) : base("anyKey")
            {
                this.keyboard = keyboard;
            }

            internal override void Set(float value, bool forOneFrame)
            {
            }

            internal override void Sample()
            {
                previous = current;
                current = keyboard.keys.Any(k => k != null && k.isPressed) ? 1f : 0f;
            }
        }
    }

    public class Mouse : InputDevice
    {
        public Mouse() : base("Mouse")
        {
            position = Add(new Vector2Control("position"));
            delta = Add(new Vector2Control("delta"));
            scroll = Add(new Vector2Control("scroll"));
            leftButton = Add(new ButtonControl("leftButton"));
            rightButton = Add(new ButtonControl("rightButton"));
            middleButton = Add(new ButtonControl("middleButton"));
        }

        private static Mouse currentValue;

        public static Mouse current
        {
            get
            {
                InputSystem.Init();
                return currentValue;
            }
            internal set => currentValue = value;
        }

        public Vector2Control position { get; }

        public Vector2Control delta { get; }

        public Vector2Control scroll { get; }

        public ButtonControl leftButton { get; }

        public ButtonControl rightButton { get; }

        public ButtonControl middleButton { get; }

        public override void MakeCurrent() => current = this;

        internal override void OnRemoved()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }

    public enum GamepadButton
    {
        DpadUp = 0,
        DpadDown = 1,
        DpadLeft = 2,
        DpadRight = 3,
        North = 4,
        East = 5,
        South = 6,
        West = 7,
        LeftStick = 8,
        RightStick = 9,
        LeftShoulder = 10,
        RightShoulder = 11,
        Start = 12,
        Select = 13,
        LeftTrigger = 32,
        RightTrigger = 33,
        X = West,
        Y = North,
        A = South,
        B = East,
        Cross = South,
        Square = West,
        Triangle = North,
        Circle = East,
    }

    public class Gamepad : InputDevice
    {
        private static readonly List<Gamepad> gamepads = new List<Gamepad>();

        public Gamepad() : base("Gamepad")
        {
            buttonSouth = Add(new ButtonControl("buttonSouth"));
            buttonEast = Add(new ButtonControl("buttonEast"));
            buttonWest = Add(new ButtonControl("buttonWest"));
            buttonNorth = Add(new ButtonControl("buttonNorth"));
            leftShoulder = Add(new ButtonControl("leftShoulder"));
            rightShoulder = Add(new ButtonControl("rightShoulder"));
            leftTrigger = Add(new ButtonControl("leftTrigger"));
            rightTrigger = Add(new ButtonControl("rightTrigger"));
            startButton = Add(new ButtonControl("start"));
            selectButton = Add(new ButtonControl("select"));
            leftStickButton = Add(new ButtonControl("leftStickPress"));
            rightStickButton = Add(new ButtonControl("rightStickPress"));
            leftStick = Add(new StickControl("leftStick"));
            rightStick = Add(new StickControl("rightStick"));
            dpad = Add(new DpadControl("dpad"));
        }

        private static Gamepad currentValue;

        public static Gamepad current
        {
            get
            {
                InputSystem.Init();
                return currentValue;
            }
            internal set => currentValue = value;
        }

        public static IReadOnlyList<Gamepad> all
        {
            get
            {
                InputSystem.Init();
                return gamepads;
            }
        }

        public ButtonControl buttonSouth { get; }
        public ButtonControl buttonEast { get; }
        public ButtonControl buttonWest { get; }
        public ButtonControl buttonNorth { get; }
        public ButtonControl aButton => buttonSouth;
        public ButtonControl bButton => buttonEast;
        public ButtonControl xButton => buttonWest;
        public ButtonControl yButton => buttonNorth;
        public ButtonControl crossButton => buttonSouth;
        public ButtonControl circleButton => buttonEast;
        public ButtonControl squareButton => buttonWest;
        public ButtonControl triangleButton => buttonNorth;
        public ButtonControl leftShoulder { get; }
        public ButtonControl rightShoulder { get; }
        public ButtonControl leftTrigger { get; }
        public ButtonControl rightTrigger { get; }
        public ButtonControl startButton { get; }
        public ButtonControl selectButton { get; }
        public ButtonControl leftStickButton { get; }
        public ButtonControl rightStickButton { get; }
        public StickControl leftStick { get; }
        public StickControl rightStick { get; }
        public DpadControl dpad { get; }

        /// <summary>The last motor speeds set (low-frequency, high-frequency); nothing rumbles.</summary>
        public Vector2 motorSpeeds { get; private set; }

        public ButtonControl this[GamepadButton button]
        {
            get
            {
                switch (button)
                {
                    case GamepadButton.DpadUp: return dpad.up;
                    case GamepadButton.DpadDown: return dpad.down;
                    case GamepadButton.DpadLeft: return dpad.left;
                    case GamepadButton.DpadRight: return dpad.right;
                    case GamepadButton.North: return buttonNorth;
                    case GamepadButton.East: return buttonEast;
                    case GamepadButton.South: return buttonSouth;
                    case GamepadButton.West: return buttonWest;
                    case GamepadButton.LeftStick: return leftStickButton;
                    case GamepadButton.RightStick: return rightStickButton;
                    case GamepadButton.LeftShoulder: return leftShoulder;
                    case GamepadButton.RightShoulder: return rightShoulder;
                    case GamepadButton.Start: return startButton;
                    case GamepadButton.Select: return selectButton;
                    case GamepadButton.LeftTrigger: return leftTrigger;
                    case GamepadButton.RightTrigger: return rightTrigger;
                    default: throw new ArgumentOutOfRangeException(nameof(button));
                }
            }
        }

        public void SetMotorSpeeds(float lowFrequency, float highFrequency) => motorSpeeds = new Vector2(lowFrequency, highFrequency);

        public void ResetHaptics() => motorSpeeds = Vector2.zero;

        public void PauseHaptics()
        {
        }

        public void ResumeHaptics()
        {
        }

        public override void MakeCurrent() => current = this;

        internal void OnAdded()
        {
            gamepads.Add(this);
            current = this;
        }

        internal override void OnRemoved()
        {
            gamepads.Remove(this);
            if (current == this)
            {
                current = gamepads.LastOrDefault();
            }
        }

        internal static void ForgetAll()
        {
            gamepads.Clear();
            current = null;
        }
    }
}
