// Stand-in for Coffee's UIEffect (Coffee.UIEffects): the graphic effect component keeps its intensities and the
// preset last loaded; nothing is drawn.
using System;
using UnityEngine;

namespace Coffee.UIEffects
{
    public class UIEffect : MonoBehaviour
    {
        public float toneIntensity = 1f;

        public float colorIntensity = 1f;

        /// <summary>The name of the preset last loaded.</summary>
        public string presetName;

        /// <summary>Sets the intensity of the effects in the mask (the tweener's rate).</summary>
        public void SetRate(float rate, UIEffectTweener.CullingMask mask)
        {
            if ((mask & UIEffectTweener.CullingMask.Tone) != 0)
            {
                toneIntensity = rate;
            }
        }

        /// <summary>Takes the settings of the preset of that name: a UIEffect asset that the host registered.</summary>
        public void LoadPreset(string name)
        {
            if (EngineHost.LoadAsset(name) is UIEffect preset)
            {
                toneIntensity = preset.toneIntensity;
                colorIntensity = preset.colorIntensity;
                presetName = name;
            }
            else
            {
                Debug.LogWarning("UIEffect preset not found: " + name);
            }
        }
    }

    public class UIEffectTweener : MonoBehaviour
    {
        [Flags]
        public enum CullingMask
        {
            Tone = 1,
        }
    }
}
