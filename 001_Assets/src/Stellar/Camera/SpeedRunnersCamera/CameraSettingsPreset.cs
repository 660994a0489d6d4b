using System;

[Serializable]
public struct CameraSettingsPreset
{
    public float FieldOfView;
    public float ProjectionAngleOffset;
    public float ShakeMultiplier;
}
