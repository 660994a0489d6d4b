/*
 * Abstract base for controller devices that turns key states into gameplay flags, UI key queries
 * and movement directions through CurrentInputMapping. OnInit must run before any query: it
 * initializes CurrentInputsState and assigns the default profile's mapping. Key states enter
 * through SetKeyState; PollInputs here only zeroes the sticks. PollGameplayInputs writes the left
 * stick axes and ORs held gameplay flags into a Quantum Input. Every query scans the mapping lists
 * linearly, so several keys may map to one action.
 */
using UnityEngine;
using Quantum;

public abstract class StellarController : StellarInputDevice
{
    public ControllerInputsState CurrentInputsState;
    public ControllerInputMapping CurrentInputMapping;

    public override void OnInit()
    {
        CurrentInputsState.Init();
        InputProfile defaultProfile = inputSystem.GetDefaultProfile(DeviceType);
        AssignMapping(defaultProfile.ControllerInputMapping);
    }

    /// <summary>
    /// With DPad movement, each Up, Down, Left or Right entry is rebound to the matching DPad key;
    /// a Left entry bound to any key becomes DPadLeft. An entry with any other direction keeps its
    /// key.
    /// </summary>
    public void AssignMapping(ControllerInputMapping newMapping)
    {
        CurrentInputMapping = newMapping;

        //For dpad, we assign all major directions to the dpad keycode
        if (CurrentInputMapping.MovementType == MovementType.DPad)
        {
            for (int i = 0; i < CurrentInputMapping.MovementInputs.Count; i++)
            {
                if (CurrentInputMapping.MovementInputs[i].Direction == InputDirection.Up)
                {
                    // The entry is read into a local, changed and stored back, the pattern a list
                    // of value types needs because its indexer returns a copy.
                    MovementControllerMapping movementMapping = CurrentInputMapping.MovementInputs[i];
                    movementMapping.ControllerKey = ControllerKey.DPadUp;
                    CurrentInputMapping.MovementInputs[i] = movementMapping;
                }
                else if (CurrentInputMapping.MovementInputs[i].Direction == InputDirection.Down)
                {
                    MovementControllerMapping movementMapping = CurrentInputMapping.MovementInputs[i];
                    movementMapping.ControllerKey = ControllerKey.DPadDown;
                    CurrentInputMapping.MovementInputs[i] = movementMapping;
                }
                else if (CurrentInputMapping.MovementInputs[i].Direction == InputDirection.Left)
                {
                    MovementControllerMapping movementMapping = CurrentInputMapping.MovementInputs[i];
                    movementMapping.ControllerKey = ControllerKey.DPadLeft;
                    CurrentInputMapping.MovementInputs[i] = movementMapping;
                }
                else if (CurrentInputMapping.MovementInputs[i].Direction == InputDirection.Right)
                {
                    MovementControllerMapping movementMapping = CurrentInputMapping.MovementInputs[i];
                    movementMapping.ControllerKey = ControllerKey.DPadRight;
                    CurrentInputMapping.MovementInputs[i] = movementMapping;
                }
            }
        }

        return;
    }

    /// <summary>
    /// Only resets both sticks, so a stick value does not carry into the next poll unless something
    /// writes it again.
    /// </summary>
    public override void PollInputs()
    {
        CurrentInputsState.LeftStick = Vector2.zero;
        CurrentInputsState.RightStick = Vector2.zero;
    }

    public override void PollGameplayInputs(ref Quantum.Input input)
    {
        // For DPad and Custom movement the left stick comes from DigitalMovement, replacing any
        // polled stick value.
        if(CurrentInputMapping.MovementType == MovementType.DPad || CurrentInputMapping.MovementType == MovementType.Custom)
        {
            CurrentInputsState.LeftStick = DigitalMovement();
        }

        input.LeftStickX = GetAnalogInput(CurrentInputsState.LeftStick.x);
        input.LeftStickY = GetAnalogInput(CurrentInputsState.LeftStick.y);

        // Flags are ORed in, so any held key sets its mapped flag and bits already in input are
        // never cleared; if two keys map to one flag, holding either sets it.
        foreach (GameplayControllerMapping gameplayMapping in CurrentInputMapping.GameplayInputs)
        {
            if (CurrentInputsState.KeyIsHold(gameplayMapping.ControllerKey))
            {
                input.InputFlag |= gameplayMapping.GameplayKey;
            }
        }
    }

    /// <summary>
    /// True if any UI mapping for this key was pressed down; a key with no mapping returns false.
    /// The Up and Hold variants below use the same scan.
    /// </summary>
    public override bool GetUIInputDown(UIKey key)
    {
        foreach (UIControllerMapping gameplayMapping in CurrentInputMapping.UIInputs)
        {
            if (gameplayMapping.UIKey == key && CurrentInputsState.KeyIsDown(gameplayMapping.ControllerKey))
                return true;
        }
        return false;
    }

    public override bool GetUIInputUp(UIKey key)
    {
        foreach (UIControllerMapping gameplayMapping in CurrentInputMapping.UIInputs)
        {
            if (gameplayMapping.UIKey == key && CurrentInputsState.KeyIsUp(gameplayMapping.ControllerKey))
                return true;
        }
        return false;
    }

    public override bool GetUIInputHold(UIKey key)
    {
        foreach (UIControllerMapping gameplayMapping in CurrentInputMapping.UIInputs)
        {
            if (gameplayMapping.UIKey == key && CurrentInputsState.KeyIsHold(gameplayMapping.ControllerKey))
                return true;
        }
        return false;
    }

    public override bool GetGameplayInputHold(InputFlag key)
    {
        foreach (GameplayControllerMapping gameplayMapping in CurrentInputMapping.GameplayInputs)
        {
            if (gameplayMapping.GameplayKey == key && CurrentInputsState.KeyIsHold(gameplayMapping.ControllerKey))
                return true;
        }
        return false;
    }

    /// <summary>
    /// After a DPad mapping has been assigned, this checks the DPad keys written by AssignMapping.
    /// </summary>
    public override bool GetMovementInputHold(InputDirection direction)
    {
        foreach (MovementControllerMapping movementMapping in CurrentInputMapping.MovementInputs)
        {
            if (movementMapping.Direction == direction && CurrentInputsState.KeyIsHold(movementMapping.ControllerKey))
                return true;
        }
        return false;
    }

    public override bool AnyInput()
    {
        //Normally this runs only when the player is not ready, so there is no need to poll the current input state
        //But in case it changes in the future, we make sure to poll the input state if the device is not active
        if(!Active)
            PollInputs();

        // Only UI mappings that were pressed down count; a gameplay key held on its own returns
        // false.
        foreach (UIControllerMapping uiMapping in CurrentInputMapping.UIInputs)
        {
            if (CurrentInputsState.KeyIsDown(uiMapping.ControllerKey))
                return true;
        }

        return false;
    }

    public override void CleanInputs()
    {
        CurrentInputsState.Clean();
    }

    /// <summary>
    /// Feeds one key's down, up and hold states into CurrentInputsState, which every query above
    /// reads.
    /// </summary>
    public void SetKeyState(ControllerKey key, bool isDown, bool isUp, bool isHold)
    {
        CurrentInputsState.SetKeyState(key, isDown, isUp, isHold);
    }
}
