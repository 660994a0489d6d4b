/*
 * Reads the keyboard through Unity's Input System and answers the StellarInputDevice queries from
 * the resulting key snapshot. PollInputs refreshes a per-key Down/Up/Hold table in
 * KeyboardInputsState, plus a digital stick vector. The UI, gameplay and movement queries then
 * look up every key bound to the requested action in the current KeyboardInputMapping.
 * KeyboardInputMapping lists those bindings, and KeyboardInputsState holds the tracked keys and
 * the stick value. Because queries read the stored snapshot, PollInputs must run before them in
 * each frame, and CleanInputs clears all flags.
 */
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine;
using Quantum;

public class StellarPCKeyboard : StellarInputDevice
{
    protected StellarData stellarData
    {
        get
        {
            return StellarManager.Instance.Data;
        }
    }

    public KeyboardInputsState CurrentInputsState;

    /// <summary>
    /// Assigned by whoever creates the keyboard, either the normal mapping or one debug mapping.
    /// The queries below index its lists, so it must be set before they run.
    /// </summary>
    public KeyboardInputMapping CurrentInputMapping;

    [HideInInspector]
    public bool DebugKeyboard;

    public StellarPCKeyboard() : base()
    {
        DeviceType = InputDeviceType.Keyboard;
        // Builds the list of tracked keys. Keys left out here are never polled and always read as
        // not pressed.
        CurrentInputsState.Init();

        OnInit();
    }

    public override void OnInit()
    {
       
    }

    /// <summary>
    /// Several keys can be bound to the same UIKey, and any one of them pressed this frame is
    /// enough.
    /// </summary>
    public override bool GetUIInputDown(UIKey key)
    {
        for(int i = 0; i < CurrentInputMapping.UIInputs.Count; i++)
        {
            UIKeyboardMapping mapping = CurrentInputMapping.UIInputs[i];

            if(mapping.UIKey == key && CurrentInputsState.KeyIsDown(mapping.Key))
            {
                return true;
            }
        }

        return false;
    }

    public override bool GetUIInputUp(UIKey key)
    {
        for (int i = 0; i < CurrentInputMapping.UIInputs.Count; i++)
        {
            UIKeyboardMapping mapping = CurrentInputMapping.UIInputs[i];

            if (mapping.UIKey == key && CurrentInputsState.KeyIsUp(mapping.Key))
            {
                return true;
            }
        }

        return false;
    }

    public override bool GetUIInputHold(UIKey key)
    {
        for (int i = 0; i < CurrentInputMapping.UIInputs.Count; i++)
        {
            UIKeyboardMapping mapping = CurrentInputMapping.UIInputs[i];

            if (mapping.UIKey == key && CurrentInputsState.KeyIsHold(mapping.Key))
            {
                return true;
            }
        }

        return false;
    }

    public override bool GetGameplayInputHold(InputFlag key)
    {
        for (int i = 0; i < CurrentInputMapping.GameplayInputs.Count; i++)
        {
            GameplayKeyboardMapping mapping = CurrentInputMapping.GameplayInputs[i];

            if (mapping.GameplayKey == key && CurrentInputsState.KeyIsHold(mapping.Key))
            {
                return true;
            }
        }

        return false;
    }

    public override bool GetMovementInputHold(InputDirection direction)
    {
        for (int i = 0; i < CurrentInputMapping.MovementInputs.Count; i++)
        {
            MovementKeyboardMapping mapping = CurrentInputMapping.MovementInputs[i];
            if (mapping.Direction == direction && CurrentInputsState.KeyIsHold(mapping.Key))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Every held key adds its gameplay flag with a bitwise OR, so several actions can be on in one
    /// input. The stick comes from the digital vector built in PollInputs.
    /// </summary>
    public override void PollGameplayInputs(ref Quantum.Input input)
    {
        input.LeftStickX = GetAnalogInput(CurrentInputsState.DigitalLeftStick.x);
        input.LeftStickY = GetAnalogInput(CurrentInputsState.DigitalLeftStick.y);


        for(int i = 0; i < CurrentInputMapping.GameplayInputs.Count; i++)
        {
            GameplayKeyboardMapping mapping = CurrentInputMapping.GameplayInputs[i];

            if (CurrentInputsState.KeyIsHold(mapping.Key))
            {
                input.InputFlag |= mapping.GameplayKey;
            }
        }
    }

    public override void PollInputs()
    {
        // Walks every Key enum value and refreshes only the matching tracked entries. Entries are
        // replaced whole, because KeyboardInputState is a value stored in a list.
        foreach (Key key in System.Enum.GetValues(typeof(Key)))
        {
            if (key != Key.None)
            {
                for (int i = 0; i < CurrentInputsState.KeyboardInputs.Count; i++)
                {
                    if (CurrentInputsState.KeyboardInputs[i].Key == key)
                    {
                        var keyControl = Keyboard.current[key];

                        // A key the current keyboard has no control for keeps its previous state.
                        if (keyControl != null)
                        {
                            CurrentInputsState.KeyboardInputs[i] = new KeyboardInputState { Key = key, IsDown = keyControl.wasPressedThisFrame, IsUp = keyControl.wasReleasedThisFrame, IsHold = keyControl.isPressed };
                        }
                    }
                }
            }
        }

        CurrentInputsState.DigitalLeftStick = DigitalMovement();
    }

    /// <summary>
    /// Polls first so the answer reflects this frame. Only keys bound to a UI action count, and
    /// only on the frame they are pressed.
    /// </summary>
    public override bool AnyInput()
    {
        PollInputs();

        for (int i = 0; i < CurrentInputMapping.UIInputs.Count; i++)
        {
            UIKeyboardMapping mapping = CurrentInputMapping.UIInputs[i];

            if (CurrentInputsState.KeyIsDown(mapping.Key))
            {
                return true;
            }
        }

        return false;
    }

    public override void CleanInputs()
    {
        CurrentInputsState.Clean();
    }
}

[System.Serializable]
public struct KeyboardInputMapping
{
    [ArrayElementTitle("GameplayKey")]
    public List<GameplayKeyboardMapping> GameplayInputs;

    [ArrayElementTitle("Direction")]
    public List<MovementKeyboardMapping> MovementInputs;

    [ArrayElementTitle("UIKey")]
    public List<UIKeyboardMapping> UIInputs;

    /// <summary>
    /// Returns a default GameplayKeyboardMapping when no binding uses the flag, so callers cannot
    /// tell a missing binding from an empty one.
    /// </summary>
    public GameplayKeyboardMapping GetGameplayInput(InputFlag inputFlag)
    {
        foreach (GameplayKeyboardMapping mapping in GameplayInputs)
        {
            if (mapping.GameplayKey.Equals(inputFlag))
            {
                return mapping;
            }
        }

        return new GameplayKeyboardMapping();
    }
}

/// <summary>
/// A struct that holds a List, so any copy of it shares the same list of key states but keeps its
/// own DigitalLeftStick value.
/// </summary>
public struct KeyboardInputsState
{
    public List<KeyboardInputState> KeyboardInputs;

    public Vector2 DigitalLeftStick;

    public void Init()
    {
        KeyboardInputs = new List<KeyboardInputState>();

        foreach (Key key in System.Enum.GetValues(typeof(Key)))
        {
            // None, NumpadEnter, the OS and meta keys and Pause are never tracked.
            if (key != Key.None && key != Key.NumpadEnter)
            {
                if (key == Key.LeftWindows || key == Key.RightWindows || key == Key.LeftApple || key == Key.RightApple || key == Key.LeftCommand || key == Key.RightCommand || key == Key.LeftMeta || key == Key.RightMeta || key == Key.Pause)
                {
                    continue;
                }

                KeyboardInputs.Add(InitKey(key));
            }
        }
    }

    KeyboardInputState InitKey(Key key)
    {
        KeyboardInputState state = new KeyboardInputState { Key = key };
        return state;
    }

    public void Clean()
    {
        for (int i = 0; i < KeyboardInputs.Count; i++)
        {
            KeyboardInputState state = KeyboardInputs[i];
            state.IsDown = false;
            state.IsUp = false;
            state.IsHold = false;
            KeyboardInputs[i] = state;
        }
    }

    /// <summary>
    /// KeyIsDown, KeyIsUp and KeyIsHold return the first matching entry and return false for keys
    /// that are not tracked.
    /// </summary>
    public bool KeyIsDown(Key key)
    {
        foreach (KeyboardInputState state in KeyboardInputs)
        {
            if (state.Key == key)
            {
                return state.IsDown;
            }
        }
        return false;
    }

    public bool KeyIsUp(Key key)
    {
        foreach (KeyboardInputState state in KeyboardInputs)
        {
            if (state.Key == key)
            {
                return state.IsUp;
            }
        }
        return false;
    }

    public bool KeyIsHold(Key key)
    {
        foreach (KeyboardInputState state in KeyboardInputs)
        {
            if (state.Key == key)
            {
                return state.IsHold;
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces every entry for the key. An untracked key is ignored.
    /// </summary>
    public void SetKeyState(Key key, bool isDown, bool isUp, bool isHold)
    {
        for (int i = 0; i < KeyboardInputs.Count; i++)
        {
            if (KeyboardInputs[i].Key == key)
            {
                KeyboardInputs[i] = new KeyboardInputState()
                {
                    Key = key,
                    IsDown = isDown,
                    IsUp = isUp,
                    IsHold = isHold
                };
            }
        }
    }

    /// <summary>
    /// Returns the first key in enum order that went down this frame, or Key.None if there is none.
    /// </summary>
    public Key GetCurrentKeyDown()
    {
        foreach (KeyboardInputState state in KeyboardInputs)
        {
            if (state.IsDown)
            {
                return state.Key;
            }
        }

        return Key.None;
    }
}
