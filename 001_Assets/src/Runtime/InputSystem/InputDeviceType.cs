public enum InputDeviceType
{
    Undefined,
    Keyboard,
    XboxController,
    PS5Controller,
    SwitchController,
    SwitchJoyLeft,
    SwitchJoyRight,
    Simulated
}
