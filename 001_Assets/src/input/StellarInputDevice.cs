// StellarInputDevice.cs
using Quantum;
using UnityEngine;

/// <summary>
/// Subclasses supply the polling and per-key queries. The base turns held digital movement
/// directions into stick values, where a quick re-press of a direction briefly reads as full
/// deflection.
/// </summary>
public abstract class StellarInputDevice {
    public int DeviceIndex;
    public InputDeviceType DeviceType = InputDeviceType.Undefined;
    public bool Active;

    // Sticks
    private bool leftStickValueSet;
    private bool rightStickValueSet;
    private bool upStickValueSet;
    private bool downStickValueSet;
    
    // Call this after device has been created inside Control System
    public abstract void OnInit();
    public abstract void PollGameplayInputs(ref Quantum.Input input);
    public abstract void PollInputs();
    public abstract bool GetUIInputDown(UIKey key);
    public abstract bool GetUIInputUp(UIKey key);
    public abstract bool GetUIInputHold(UIKey key);
    public abstract bool GetGameplayInputHold(InputFlag key);
    public abstract bool GetMovementInputHold(InputDirection direction);
    public abstract bool AnyInput();
    
    /// <summary>
    /// Reads StellarManager.Instance on every access, so the manager must already exist when a
    /// subclass uses it.
    /// </summary>
    protected StellarInputSystem inputSystem { get => StellarManager.Instance.InputSystem; }
    
    /// <summary>
    /// Seconds since each direction was released. They start at 1, above the 0.25 window, so the
    /// very first press is not treated as a quick re-press.
    /// </summary>
    private float timeLeftReleased = 1;
    private float timeRightReleased = 1;
    private float timeUpReleased = 1;
    private float timeDownReleased = 1;

    /// <summary>
    /// These starting values are overwritten on the first press. The Press methods only ever return
    /// 1 or 0.95, and DigitalMovement applies the sign.
    /// </summary>
    private float stickLeftValue = -0.8f;
    private float stickRightValue = 0.8f;
    private float stickUpValue = 0.8f;
    private float stickDownValue = -0.8f;
    private float stickTimeDetectDoubleTap = 0.25f;
    
    public abstract void CleanInputs();

    /// <summary>
    /// Scales an axis value in -1..1 to a signed byte, and the cast truncates. For example, 0.95
    /// gives 120.65, stored as 120, and -1 gives -127.
    /// </summary>
    public sbyte GetAnalogInput(float value) {
        return (sbyte)(value * 127);
    }

    /// <summary>
    /// On the first frame of a press, returns 1 if the direction was released less than 0.25 s ago,
    /// otherwise 0.95. Every later frame of the same hold returns 0.95, so the full value lasts one
    /// frame. Resetting the timer to 0 restarts the release count.
    /// </summary>
    public float LeftDigitalStickPress() {
        if (!leftStickValueSet) {
            if (timeLeftReleased < stickTimeDetectDoubleTap) {
                stickLeftValue = 1;
            } else {
                stickLeftValue = 0.95f;
            }

            leftStickValueSet = true;
        } else {
            stickLeftValue = 0.95f;
        }

        timeLeftReleased = 0;

        return stickLeftValue;
    }

    /// <summary>
    /// The timer only advances while under the window, so it stops just past 0.25 instead of
    /// growing. At 60 fps, about 15 released frames end the re-press window.
    /// </summary>
    public void LeftDigitalStickUp() {
        leftStickValueSet = false;
        if (timeLeftReleased < stickTimeDetectDoubleTap) {
            timeLeftReleased += 1 * Time.deltaTime;
        }
    }
    
    public float RightDigitalStickPress() {
        if (!rightStickValueSet) {
            if (timeRightReleased < stickTimeDetectDoubleTap) {
                stickRightValue = 1;
            } else {
                stickRightValue = 0.95f;
            }
            
            rightStickValueSet = true;
        } else {
            stickRightValue = 0.95f;
        }

        timeRightReleased = 0;

        return stickRightValue;
    }

    public void RightDigitalStickUp() {
        rightStickValueSet = false;
        if (timeRightReleased < stickTimeDetectDoubleTap) {
            timeRightReleased += Time.deltaTime;
        }
    }
    
    public float UpDigitalStickPress() {
        if (!upStickValueSet) {
            if (timeUpReleased < stickTimeDetectDoubleTap) {
                stickUpValue = 1;
            } else {
                stickUpValue = 0.95f;
            }
            
            upStickValueSet = true;
        } else {
            stickUpValue = 0.95f;
        }

        timeUpReleased = 0;

        return stickUpValue;
    }
    
    public void UpDigitalStickUp() {
        upStickValueSet = false;
        if (timeUpReleased < stickTimeDetectDoubleTap) {
            timeUpReleased += Time.deltaTime;
        }
    }

    public float DownDigitalStickPress() {
        if (!downStickValueSet) {
            if (timeDownReleased < stickTimeDetectDoubleTap) {
                stickDownValue = 1;
            } else {
                stickDownValue = 0.95f;
            }
            
            downStickValueSet = true;
        } else {
            stickDownValue = 0.95f;
        }

        timeDownReleased = 0;

        return stickDownValue;
    }
    
    public void DownDigitalStickUp() {
        downStickValueSet = false;
        if (timeDownReleased < stickTimeDetectDoubleTap) {
            timeDownReleased += 1 * Time.deltaTime;
        }
    }

    /// <summary>
    /// Must run once per frame, because the release timers add Time.deltaTime only when called.
    /// Right overrides left and down overrides up when both are held. For example, pressing left
    /// again 0.1 s after releasing it gives (-1, 0), then (-0.95, 0) on the next frame.
    /// </summary>
    public Vector2 DigitalMovement() {
        Vector2 stickValue = Vector2.zero;

        // Left
        if (GetMovementInputHold(InputDirection.MoveLeft)) {
            float left = LeftDigitalStickPress();
            stickValue.x = -left;
        } else {
            LeftDigitalStickUp();
        }

        // Right
        if (GetMovementInputHold(InputDirection.MoveRight)) {
            float right = RightDigitalStickPress();
            stickValue.x = right;
        } else {
            RightDigitalStickUp();
        }
        
        // Up
        if (GetMovementInputHold(InputDirection.MoveUp)) {
            float up = UpDigitalStickPress();
            stickValue.y = up;
        } else {
            UpDigitalStickUp();
        }

        // Down
        if (GetMovementInputHold(InputDirection.MoveDown)) {
            float down = DownDigitalStickPress();
            stickValue.y = -down;
        } else {
            DownDigitalStickUp();
        }

        return stickValue;
    }
}
