using System.Collections.Generic;
using UnityEngine;

public class CameraShakePresets : ScriptableObject
{
    public List<CameraShakePreset> Presets = new List<CameraShakePreset>();

    public CameraShakePreset GetPreset(int presetID)
    {
        foreach (CameraShakePreset preset in Presets)
        {
            if (preset.ID.Hash == presetID)
                return preset;
        }

        Debug.LogError("Not found camera shake preset: " + presetID);
        return Presets.Count > 0 ? Presets[0] : default;
    }
}
