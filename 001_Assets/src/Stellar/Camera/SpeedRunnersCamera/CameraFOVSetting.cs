public enum CameraFOVSetting
{
    Low,
    Medium,
    High
}
