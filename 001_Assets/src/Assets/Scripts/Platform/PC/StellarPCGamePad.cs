using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

public class StellarPCGamePad : StellarController
{
    public Gamepad GamePad;

    public StellarPCGamePad() : base()
    {
        DeviceType = InputDeviceType.XboxController;

        OnInit();
    }

    public override void PollInputs()
    {
        base.PollInputs();

        if (GamePad == null)
        {
            return;
        }

        PollButton(ControllerKey.FaceBottom, GamePad.buttonSouth);
        PollButton(ControllerKey.FaceRight, GamePad.buttonEast);
        PollButton(ControllerKey.FaceLeft, GamePad.buttonWest);
        PollButton(ControllerKey.FaceTop, GamePad.buttonNorth);
        PollButton(ControllerKey.BumperL, GamePad.leftShoulder);
        PollButton(ControllerKey.BumperR, GamePad.rightShoulder);
        PollButton(ControllerKey.TriggerL, GamePad.leftTrigger);
        PollButton(ControllerKey.TriggerR, GamePad.rightTrigger);
        PollButton(ControllerKey.Select, GamePad.selectButton);
        PollButton(ControllerKey.Start, GamePad.startButton);
        PollButton(ControllerKey.LeftStickPress, GamePad.leftStickButton);
        PollButton(ControllerKey.RightStickPress, GamePad.rightStickButton);
        PollButton(ControllerKey.DPadUp, GamePad.dpad.up);
        PollButton(ControllerKey.DPadDown, GamePad.dpad.down);
        PollButton(ControllerKey.DPadLeft, GamePad.dpad.left);
        PollButton(ControllerKey.DPadRight, GamePad.dpad.right);
        PollButton(ControllerKey.LeftStickUp, GamePad.leftStick.up);
        PollButton(ControllerKey.LeftStickDown, GamePad.leftStick.down);
        PollButton(ControllerKey.LeftStickLeft, GamePad.leftStick.left);
        PollButton(ControllerKey.LeftStickRight, GamePad.leftStick.right);
        PollButton(ControllerKey.RightStickUp, GamePad.rightStick.up);
        PollButton(ControllerKey.RightStickDown, GamePad.rightStick.down);
        PollButton(ControllerKey.RightStickLeft, GamePad.rightStick.left);
        PollButton(ControllerKey.RightStickRight, GamePad.rightStick.right);

        CurrentInputsState.LeftStick = GamePad.leftStick.ReadValue();
        CurrentInputsState.RightStick = GamePad.rightStick.ReadValue();
    }

    private void PollButton(ControllerKey key, ButtonControl control)
    {
        SetKeyState(key, control.wasPressedThisFrame, control.wasReleasedThisFrame, control.isPressed);
    }
}
