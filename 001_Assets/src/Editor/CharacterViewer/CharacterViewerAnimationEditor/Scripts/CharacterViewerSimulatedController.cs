/*
 * Stands in for a physical gamepad by feeding state set from code into the controller pipeline.
 * The owner writes button and stick values into the SimulatedInput struct through SetButton,
 * SetLeftStick and SetRightStick. Each PollInputs call copies all 24 buttons and both stick
 * vectors into the controller's key state, clamping each stick axis on the way.
 * SimulatedDeviceInput is a plain value type that only stores these values, so it has to be edited
 * through the field itself; editing a copy changes nothing the controller reads.
 */
using UnityEngine;

public class CharacterViewerSimulatedController : StellarController
{

    /// <summary>
    /// Because this is a struct field, calls such as SimulatedInput.SetButton(...) change it in
    /// place. Assigning it to a local and editing the local leaves the controller's input
    /// unchanged.
    /// </summary>
    public SimulatedDeviceInput SimulatedInput;
    /// <summary>
    /// Cleared on every poll; nothing in this class sets it.
    /// </summary>
    public bool change;

    /// <summary>
    /// The simulated input starts with every button replaced by a new SimulatedButton and both
    /// sticks at zero before the inherited OnInit and AssignMapping run.
    /// </summary>
    public CharacterViewerSimulatedController(ControllerInputMapping inputMapping)
    {
        DeviceType = InputDeviceType.Simulated;
        SimulatedInput = new SimulatedDeviceInput();
        SimulatedInput.Init();
        OnInit();
        AssignMapping(inputMapping);
    }

    /// <summary>
    /// Runs the inherited polling first, then copies the simulated state in. PollInputs never
    /// clears the stored values, so a button set once reports the same down, up and hold flags on
    /// every poll until SetButton or Reset changes it.
    /// </summary>
    public override void PollInputs()
    {
        base.PollInputs();
        if (change)
        {
            change = false;
        }
        // Arguments here go down, up, hold, whereas SimulatedDeviceInput.SetButton takes them as
        // up, down, hold, so the two orders must not be mixed when adding keys.
        SetKeyState(ControllerKey.FaceTop, SimulatedInput.FaceTop.IsDown, SimulatedInput.FaceTop.IsUp, SimulatedInput.FaceTop.IsHold);
        SetKeyState(ControllerKey.FaceBottom, SimulatedInput.FaceBottom.IsDown, SimulatedInput.FaceBottom.IsUp, SimulatedInput.FaceBottom.IsHold);
        SetKeyState(ControllerKey.FaceRight, SimulatedInput.FaceRight.IsDown, SimulatedInput.FaceRight.IsUp, SimulatedInput.FaceRight.IsHold);
        SetKeyState(ControllerKey.FaceLeft, SimulatedInput.FaceLeft.IsDown, SimulatedInput.FaceLeft.IsUp, SimulatedInput.FaceLeft.IsHold);
        SetKeyState(ControllerKey.Start, SimulatedInput.Start.IsDown, SimulatedInput.Start.IsUp, SimulatedInput.Start.IsHold);
        SetKeyState(ControllerKey.Select, SimulatedInput.Select.IsDown, SimulatedInput.Select.IsUp, SimulatedInput.Select.IsHold);

        SetKeyState(ControllerKey.BumperL, SimulatedInput.BumperL.IsDown, SimulatedInput.BumperL.IsUp, SimulatedInput.BumperL.IsHold);
        SetKeyState(ControllerKey.BumperR, SimulatedInput.BumperR.IsDown, SimulatedInput.BumperR.IsUp, SimulatedInput.BumperR.IsHold);
        SetKeyState(ControllerKey.TriggerL, SimulatedInput.TriggerL.IsDown, SimulatedInput.TriggerL.IsUp, SimulatedInput.TriggerL.IsHold);
        SetKeyState(ControllerKey.TriggerR, SimulatedInput.TriggerR.IsDown, SimulatedInput.TriggerR.IsUp, SimulatedInput.TriggerR.IsHold);

        // The four stick direction buttons are copied as separate keys and are independent of the
        // stick vectors copied at the end.
        SetKeyState(ControllerKey.LeftStickUp, SimulatedInput.LeftStickUp.IsDown, SimulatedInput.LeftStickUp.IsUp, SimulatedInput.LeftStickUp.IsHold);
        SetKeyState(ControllerKey.LeftStickDown, SimulatedInput.LeftStickDown.IsDown, SimulatedInput.LeftStickDown.IsUp, SimulatedInput.LeftStickDown.IsHold);
        SetKeyState(ControllerKey.LeftStickRight, SimulatedInput.LeftStickRight.IsDown, SimulatedInput.LeftStickRight.IsUp, SimulatedInput.LeftStickRight.IsHold);
        SetKeyState(ControllerKey.LeftStickLeft, SimulatedInput.LeftStickLeft.IsDown, SimulatedInput.LeftStickLeft.IsUp, SimulatedInput.LeftStickLeft.IsHold);

        SetKeyState(ControllerKey.RightStickUp, SimulatedInput.RightStickUp.IsDown, SimulatedInput.RightStickUp.IsUp, SimulatedInput.RightStickUp.IsHold);
        SetKeyState(ControllerKey.RightStickDown, SimulatedInput.RightStickDown.IsDown, SimulatedInput.RightStickDown.IsUp, SimulatedInput.RightStickDown.IsHold);
        SetKeyState(ControllerKey.RightStickRight, SimulatedInput.RightStickRight.IsDown, SimulatedInput.RightStickRight.IsUp, SimulatedInput.RightStickRight.IsHold);
        SetKeyState(ControllerKey.RightStickLeft, SimulatedInput.RightStickLeft.IsDown, SimulatedInput.RightStickLeft.IsUp, SimulatedInput.RightStickLeft.IsHold);

        SetKeyState(ControllerKey.DPadUp, SimulatedInput.DPadUp.IsDown, SimulatedInput.DPadUp.IsUp, SimulatedInput.DPadUp.IsHold);
        SetKeyState(ControllerKey.DPadDown, SimulatedInput.DPadDown.IsDown, SimulatedInput.DPadDown.IsUp, SimulatedInput.DPadDown.IsHold);
        SetKeyState(ControllerKey.DPadRight, SimulatedInput.DPadRight.IsDown, SimulatedInput.DPadRight.IsUp, SimulatedInput.DPadRight.IsHold);
        SetKeyState(ControllerKey.DPadLeft, SimulatedInput.DPadLeft.IsDown, SimulatedInput.DPadLeft.IsUp, SimulatedInput.DPadLeft.IsHold);

        // Stick presses come from the LeftStickButton and RightStickButton fields.
        SetKeyState(ControllerKey.LeftStickPress, SimulatedInput.LeftStickButton.IsDown, SimulatedInput.LeftStickButton.IsUp, SimulatedInput.LeftStickButton.IsHold);
        SetKeyState(ControllerKey.RightStickPress, SimulatedInput.RightStickButton.IsDown, SimulatedInput.RightStickButton.IsUp, SimulatedInput.RightStickButton.IsHold);



        // Each axis is clamped on its own to -0.9..0.9. A full diagonal (1, 1) becomes (0.9, 0.9),
        // about 1.27 long, while (1, 0) becomes 0.9 long. The stored direction itself stays
        // unclamped.
        Vector2 leftStick = SimulatedInput.LeftStickDirection;
        CurrentInputsState.LeftStick.x = Mathf.Clamp(leftStick.x, -0.9f, 0.9f);
        CurrentInputsState.LeftStick.y = Mathf.Clamp(leftStick.y, -0.9f, 0.9f);
        Vector2 rightStick = SimulatedInput.RightStickDirection;
        CurrentInputsState.RightStick.x = Mathf.Clamp(rightStick.x, -0.9f, 0.9f);
        CurrentInputsState.RightStick.y = Mathf.Clamp(rightStick.y, -0.9f, 0.9f);
    }
}
#region SimulatedDeviceInput
/// <summary>
/// Holds one SimulatedButton per controller button plus a raw direction vector for each stick.
/// Setting a stick vector does not update the matching direction buttons, and setting a direction
/// button does not move the vector.
/// </summary>
public struct SimulatedDeviceInput
{
    public SimulatedButton FaceTop;
    public SimulatedButton FaceBottom;
    public SimulatedButton FaceLeft;
    public SimulatedButton FaceRight;
    public SimulatedButton BumperL;
    public SimulatedButton BumperR;
    public SimulatedButton TriggerL;
    public SimulatedButton TriggerR;
    public SimulatedButton DPadUp;
    public SimulatedButton DPadDown;
    public SimulatedButton DPadLeft;
    public SimulatedButton DPadRight;
    public SimulatedButton Start;
    public SimulatedButton Select;

    public SimulatedButton LeftStickButton;
    public SimulatedButton LeftStickUp;
    public SimulatedButton LeftStickDown;
    public SimulatedButton LeftStickLeft;
    public SimulatedButton LeftStickRight;
    public Vector2 LeftStickDirection;

    public SimulatedButton RightStickButton;
    public SimulatedButton RightStickUp;
    public SimulatedButton RightStickDown;
    public SimulatedButton RightStickLeft;
    public SimulatedButton RightStickRight;
    public Vector2 RightStickDirection;

    /// <summary>
    /// Init only performs Reset.
    /// </summary>
    public void Init()
    {
        Reset();
    }

    /// <summary>
    /// Replaces every button with a newly constructed SimulatedButton and zeroes both stick
    /// vectors, so nothing set earlier carries over.
    /// </summary>
    public void Reset()
    {
        FaceTop = new SimulatedButton();
        FaceBottom = new SimulatedButton();
        FaceLeft = new SimulatedButton();
        FaceRight = new SimulatedButton();
        BumperL = new SimulatedButton();
        BumperR = new SimulatedButton();
        TriggerL = new SimulatedButton();
        TriggerR = new SimulatedButton();
        DPadUp = new SimulatedButton();
        DPadDown = new SimulatedButton();
        DPadLeft = new SimulatedButton();
        DPadRight = new SimulatedButton();
        Start = new SimulatedButton();
        Select = new SimulatedButton();
        LeftStickButton = new SimulatedButton();
        LeftStickUp = new SimulatedButton();
        LeftStickDown = new SimulatedButton();
        LeftStickLeft = new SimulatedButton();
        LeftStickRight = new SimulatedButton();
        LeftStickDirection = Vector2.zero;
        RightStickButton = new SimulatedButton();
        RightStickUp = new SimulatedButton();
        RightStickDown = new SimulatedButton();
        RightStickLeft = new SimulatedButton();
        RightStickRight = new SimulatedButton();
        RightStickDirection = Vector2.zero;
    }

    /// <summary>
    /// Stores the value as given; clamping happens only when the controller polls.
    /// </summary>
    public void SetLeftStick(Vector2 leftStick)
    {
        LeftStickDirection = leftStick;
    }

    public void SetRightStick(Vector2 rightStick)
    {
        RightStickDirection = rightStick;
    }
    /// <summary>
    /// Builds a new button from the three flags and stores it in the matching field. Keys outside
    /// the 24 handled cases are ignored. As a struct method, it changes only the instance it is
    /// called on.
    /// </summary>
    public void SetButton(ControllerKey button, bool isUp, bool isDown, bool isHold)
    {
        SimulatedButton newButton = new SimulatedButton
        {
            IsUp = isUp,
            IsDown = isDown,
            IsHold = isHold
        };
        switch (button)
        {
            case ControllerKey.FaceTop:
                this.FaceTop = newButton; break;
            case ControllerKey.FaceBottom:
                this.FaceBottom = newButton; break;

            case ControllerKey.FaceLeft:
                this.FaceLeft = newButton; break;
            case ControllerKey.FaceRight:
                this.FaceRight = newButton; break;

            case ControllerKey.BumperR:
                this.BumperR = newButton; break;
            case ControllerKey.BumperL:
                this.BumperL = newButton; break;
            case ControllerKey.TriggerR:
                this.TriggerR = newButton; break;
            case ControllerKey.TriggerL:
                this.TriggerL = newButton; break;

            case ControllerKey.DPadUp:
                this.DPadUp = newButton; break;
            case ControllerKey.DPadDown:
                this.DPadDown = newButton; break;
            case ControllerKey.DPadLeft:
                this.DPadLeft = newButton; break;
            case ControllerKey.DPadRight:
                this.DPadRight = newButton; break;

            case ControllerKey.Start:
                this.Start = newButton; break;
            case ControllerKey.Select:
                this.Select = newButton; break;

            case ControllerKey.RightStickPress:
                this.RightStickButton = newButton; break;
            case ControllerKey.RightStickUp:
                this.RightStickUp = newButton; break;
            case ControllerKey.RightStickDown:
                this.RightStickDown = newButton; break;
            case ControllerKey.RightStickLeft:
                this.RightStickLeft = newButton; break;
            case ControllerKey.RightStickRight:
                this.RightStickRight = newButton; break;

            case ControllerKey.LeftStickPress:
                this.LeftStickButton = newButton; break;
            case ControllerKey.LeftStickUp:
                this.LeftStickUp = newButton; break;
            case ControllerKey.LeftStickDown:
                this.LeftStickDown = newButton; break;
            case ControllerKey.LeftStickLeft:
                this.LeftStickLeft = newButton; break;
            case ControllerKey.LeftStickRight:
                this.LeftStickRight = newButton; break;
        }
    }
    /// <summary>
    /// Reads back the button stored for a key. Keys without a field get a newly constructed
    /// SimulatedButton instead of an error.
    /// </summary>
    public SimulatedButton GetButton(ControllerKey button)
    {
        switch (button)
        {
            case ControllerKey.FaceTop: return FaceTop;
            case ControllerKey.FaceBottom: return FaceBottom;

            case ControllerKey.FaceLeft: return FaceLeft;
            case ControllerKey.FaceRight: return FaceRight;

            case ControllerKey.BumperR: return BumperR;
            case ControllerKey.BumperL: return BumperL;
            case ControllerKey.TriggerR: return TriggerR;
            case ControllerKey.TriggerL: return TriggerL;

            case ControllerKey.DPadUp: return DPadUp;
            case ControllerKey.DPadDown: return DPadDown;
            case ControllerKey.DPadLeft: return DPadLeft;
            case ControllerKey.DPadRight: return DPadRight;

            case ControllerKey.Start: return Start;
            case ControllerKey.Select: return Select;

            case ControllerKey.RightStickPress: return RightStickButton;
            case ControllerKey.RightStickUp: return RightStickUp;
            case ControllerKey.RightStickDown: return RightStickDown;
            case ControllerKey.RightStickLeft: return RightStickLeft;
            case ControllerKey.RightStickRight: return RightStickRight;

            case ControllerKey.LeftStickPress: return LeftStickButton;
            case ControllerKey.LeftStickUp: return LeftStickUp;
            case ControllerKey.LeftStickDown: return LeftStickDown;
            case ControllerKey.LeftStickLeft: return LeftStickLeft;
            case ControllerKey.LeftStickRight: return LeftStickRight;
            default: return new SimulatedButton();
        }
    }
}
#endregion
