using System.Collections.Generic;
using UnityEngine;
using Quantum;

[System.Serializable]
public class LightingPreset
{
    public HashString PresetID;
    public float transitionDuration = 1f;
    public AnimationCurve transitionCurve = AnimationCurve.Linear(0, 0, 1, 1);

    public List<LightSettings> Lights = new List<LightSettings>();

    public bool ModifyEnviorementColorSettings;
    public EnvironmentColorSettings EnvColor;

    public bool ModifyFogColor;
    public DistanceFog NearFog;
}
