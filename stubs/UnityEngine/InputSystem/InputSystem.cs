// Stand-in for UnityEngine.InputSystem.InputSystem (the device list and its change event) and the host side of
// input: InputHost presses, holds and releases keys and buttons; states are sampled at EngineHost.FrameStarted.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public enum InputDeviceChange
    {
        Added,
        Removed,
        Disconnected,
        Reconnected,
        Enabled,
        Disabled,
        UsageChanged,
        ConfigurationChanged,
        SoftReset,
        HardReset,
    }

    public static class InputSystem
    {
        private static readonly List<InputDevice> deviceList = new List<InputDevice>();

        static InputSystem()
        {
            EngineHost.FrameStarted += Sample;
            EngineHost.Resetting += Reset;
            AddStandardDevices();
        }

        public static IReadOnlyList<InputDevice> devices => deviceList;

        /// <summary>Runs the static constructor (frame hook, standard devices) before a device's current is read.</summary>
        internal static void Init()
        {
        }

        public static event Action<InputDevice, InputDeviceChange> onDeviceChange;

        public static T AddDevice<T>(string name = null) where T : InputDevice, new()
        {
            T device = new T();
            AddDevice(device);
            return device;
        }

        public static void AddDevice(InputDevice device)
        {
            if (deviceList.Contains(device))
            {
                return;
            }
            deviceList.Add(device);
            device.MakeCurrent();
            if (device is Gamepad gamepad)
            {
                gamepad.OnAdded();
            }
            onDeviceChange?.Invoke(device, InputDeviceChange.Added);
        }

        public static void RemoveDevice(InputDevice device)
        {
            if (!deviceList.Remove(device))
            {
                return;
            }
            device.OnRemoved();
            onDeviceChange?.Invoke(device, InputDeviceChange.Removed);
        }

        public static T GetDevice<T>() where T : InputDevice
        {
            for (int i = deviceList.Count - 1; i >= 0; i--)
            {
                if (deviceList[i] is T device)
                {
                    return device;
                }
            }
            return null;
        }

        public static InputDevice GetDeviceById(int deviceId) => deviceList.Find(d => d.deviceId == deviceId);

        public static void EnableDevice(InputDevice device) => SetEnabled(device, true);

        public static void DisableDevice(InputDevice device) => SetEnabled(device, false);

        private static void SetEnabled(InputDevice device, bool value)
        {
            if (device.enabled == value)
            {
                return;
            }
            device.enabled = value;
            onDeviceChange?.Invoke(device, value ? InputDeviceChange.Enabled : InputDeviceChange.Disabled);
        }

        internal static void Sample()
        {
            foreach (InputDevice device in deviceList.ToArray())
            {
                if (device.enabled)
                {
                    device.Sample();
                }
            }
        }

        private static void AddStandardDevices()
        {
            AddDevice(new Keyboard());
            AddDevice(new Mouse());
        }

        private static void Reset()
        {
            foreach (InputDevice device in deviceList)
            {
                device.OnRemoved();
            }
            deviceList.Clear();
            Gamepad.ForgetAll();
            onDeviceChange = null;
            AddStandardDevices();
        }
    }

    /// <summary>The host's (or a test's) hands on the input devices. A press lasts one frame; a hold lasts until the
    /// release. What is set here becomes visible to the game when the next frame starts.</summary>
    public static class InputHost
    {
        /// <summary>Pressed at the next frame, released at the one after.</summary>
        public static void Press(Key key) => Press(Keyboard.current[key]);

        public static void Hold(Key key) => Hold(Keyboard.current[key]);

        public static void Release(Key key) => Release(Keyboard.current[key]);

        public static void Press(ButtonControl button) => button.Set(1f, true);

        public static void Hold(ButtonControl button) => button.Set(1f, false);

        public static void Release(ButtonControl button) => button.Set(0f, false);

        /// <summary>Sets a stick or d-pad and keeps it there.</summary>
        public static void SetStick(Vector2Control stick, Vector2 value) => stick.Set(value, false);

        public static void SetMousePosition(Vector2 position) => Mouse.current.position.Set(position, false);

        /// <summary>Moves the mouse by delta during the next frame (and its position with it).</summary>
        public static void MoveMouse(Vector2 delta)
        {
            Mouse.current.delta.Set(delta, true);
            Mouse.current.position.Set(new Vector2(Mouse.current.position.x.requested, Mouse.current.position.y.requested) + delta, false);
        }

        /// <summary>Scrolls the wheel during the next frame.</summary>
        public static void Scroll(Vector2 delta) => Mouse.current.scroll.Set(delta, true);

        /// <summary>Adds a gamepad; its layout names the kind (say "XInputControllerWindows", "DualSenseGamepadHID").</summary>
        public static Gamepad AddGamepad(string layout = "Gamepad")
        {
            Gamepad gamepad = new Gamepad { layout = layout };
            InputSystem.AddDevice(gamepad);
            return gamepad;
        }

        public static void RemoveDevice(InputDevice device) => InputSystem.RemoveDevice(device);

        /// <summary>Releases every key, button and stick of every device.</summary>
        public static void ReleaseAll()
        {
            foreach (InputDevice device in InputSystem.devices)
            {
                foreach (InputControl c in device.allControls)
                {
                    if (c is AxisControl axis)
                    {
                        axis.Set(0f, false);
                    }
                }
            }
        }
    }
}
