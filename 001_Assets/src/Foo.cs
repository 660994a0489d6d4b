// ControllerInputsState.cs
using System;
using System.Collections.Generic;
using UnityEngine;

public struct ControllerInputsState {
    /// <summary>
    /// List containing every inputs on the controller
    /// </summary>
    public List<ControllerInputState> Inputs;
    
    /// <summary>
    /// Store the left stick value
    /// </summary>
    public Vector2 LeftStick;
    
    /// <summary>
    /// Store the right stick value
    /// </summary>
    public Vector2 RightStick;
    
    /// <summary>
    /// Init 
    /// </summary>
    public void Init() {
        Inputs = new List<ControllerInputState>();
        
        // create an input for each key
        foreach (ControllerKey key in Enum.GetValues(typeof(ControllerKey)))
        {
            Inputs.Add(InitKey(key));
        }
    }

    /// <summary>
    /// Create a struct for a key
    /// </summary>
    private ControllerInputState InitKey(ControllerKey key) {
        return new ControllerInputState {
            Key = key
        };
    }
    
    /// <summary>
    /// Re-Init only the states to store
    /// </summary>
    public void Clean() {
        for (int i = 0; i < Inputs.Count; i++) 
        { 
            ControllerInputState inputState = Inputs[i];
            inputState.IsDown = false;
            inputState.IsUp = false;
            inputState.IsHold = false; 
            Inputs[i] = inputState;
        }
    }
    
    /// <summary>
    /// Return if the key is Down
    /// </summary>
    public bool KeyIsDown(ControllerKey key) {
        foreach (var input in Inputs) {
            if (input.Key == key) {
                return input.IsDown;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Return if the key is Up
    /// </summary>
    public bool KeyIsUp(ControllerKey key) {
        foreach (var input in Inputs) {
            if (input.Key == key) {
                return input.IsUp;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Return if the key is Hold
    /// </summary>
    public bool KeyIsHold(ControllerKey key) {
        foreach (var input in Inputs) {
            if (input.Key == key) {
                return input.IsHold;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Set the state of a specific key
    /// </summary>
    public void SetKeyState(ControllerKey key, bool isDown, bool isUp, bool isHold) {
        for (int i = 0; i < Inputs.Count; i++) {
            if (Inputs[i].Key == key) {
                Inputs[i] = new ControllerInputState {
                    Key = key,
                    IsDown = isDown,
                    IsUp = isUp,
                    IsHold = isHold
                };
            }
        }
    }

    /// <summary>
    /// Get Current Key that was down
    /// </summary>
    public ControllerKey GetCurrentKeyDown() {
        List<ControllerKey> exceptions = new List<ControllerKey>();
        exceptions.Add(ControllerKey.LeftStickUp);
        exceptions.Add(ControllerKey.LeftStickDown);
        exceptions.Add(ControllerKey.LeftStickLeft);
        exceptions.Add(ControllerKey.LeftStickRight);
        exceptions.Add(ControllerKey.RightStickUp);
        exceptions.Add(ControllerKey.RightStickDown);
        exceptions.Add(ControllerKey.RightStickLeft);
        exceptions.Add(ControllerKey.RightStickRight);

        foreach (var input in Inputs) {
            if (input.IsDown && !exceptions.Contains(input.Key)) {
                return input.Key;
            }
        }
        
        return ControllerKey.None;
    }
}
