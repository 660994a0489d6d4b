public enum VirtualKeyboardMode
{
    Disabled,
    Enabled,
    EnabledWithActivation
}
