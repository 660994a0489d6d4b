using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LightingPresets", menuName = "Stellar/Stage/LightingPresets")]
public class LightingPresets : ScriptableObject
{
    public List<LightingPreset> Presets = new List<LightingPreset>();

    public bool GetLightingPreset(float hashID, out LightingPreset lightingPreset)
    {
        foreach (LightingPreset preset in Presets)
        {
            if (preset.PresetID.Hash == hashID)
            {
                lightingPreset = preset;
                return true;
            }
        }
        lightingPreset = null;
        return false;
    }

    public bool GetLightSettings(LightingPreset lightingPreset, int lightID, out LightSettings lightSettings)
    {
        foreach (LightSettings settings in lightingPreset.Lights)
        {
            if (settings.LightID.Hash == lightID)
            {
                lightSettings = settings;
                return true;
            }
        }
        lightSettings = default;
        return false;
    }
}
