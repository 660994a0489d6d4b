/*
 * Timeline behaviour that moves material properties on a bound MeshRenderer toward the values in
 * TargetMaterial. On its first processed frame it captures a start value from the renderer's
 * shared materials and an end value from TargetMaterial for each listed property. On every frame
 * it interpolates by clip time and writes the results into a MaterialPropertyBlock, so the
 * material assets themselves are not edited.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class MaterialChangeTransitionBehaviour : PlayableBehaviour
{
    public List<ChangeableProperty> ChangeableProperties = new();
    public Material TargetMaterial;
    public float TransitionSpeed;

    /// <summary>
    /// Boxed start and end values, keyed by property entry. A property with no captured entry is
    /// skipped on every frame.
    /// </summary>
    private Dictionary<ChangeableProperty, object> startValues = new();
    private Dictionary<ChangeableProperty, object> endValues = new();
    private MaterialPropertyBlock mpb = new();
    /// <summary>
    /// Set after the first capture and never cleared, so start values are read only once per
    /// behaviour instance.
    /// </summary>
    private bool initialized;

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        MeshRenderer renderer = playerData as MeshRenderer;
        if (renderer == null || TargetMaterial == null) return;

        if (!initialized)
        {
            Material instanciatedMaterial = null;
            foreach (var property in ChangeableProperties)
            {
                string propName = property.PropertyName;
                if (TargetMaterial.HasProperty(propName))
                {

                    // Of the shared materials that carry the property, the last one in the array
                    // supplies the start value.
                    foreach (Material material in renderer.sharedMaterials)
                    {
                        if (material.HasProperty(propName))
                        {
                            instanciatedMaterial = material;
                        }
                    }
                    if (instanciatedMaterial == null)
                    {
                        continue;
                    }
                    // Each case stores the boxed type (Color, float or Vector4) that the type
                    // tests below expect. Any other PropertyType stores nothing and is skipped
                    // later.
                    switch (property.PropertyType)
                    {
                        case PropertyType.Color:
                            startValues[property] = instanciatedMaterial.GetColor(propName);
                            endValues[property] = TargetMaterial.GetColor(propName);
                            break;
                        case PropertyType.Float:
                            startValues[property] = instanciatedMaterial.GetFloat(propName);
                            endValues[property] = TargetMaterial.GetFloat(propName);
                            break;
                        case PropertyType.Vector:
                            startValues[property] = instanciatedMaterial.GetVector(propName);
                            endValues[property] = TargetMaterial.GetVector(propName);
                            break;
                    }
                }
            }

            initialized = true;


        }

        float time = (float)playable.GetTime();

        // Reading the current block first keeps any other overrides already set on this renderer.
        renderer.GetPropertyBlock(mpb);

        foreach (var property in ChangeableProperties)
        {
            if (!startValues.ContainsKey(property) || !endValues.ContainsKey(property)) continue;

            object startValue = startValues[property];
            object endValue = endValues[property];

            if (startValue is float f1 && endValue is float f2)
            {
                // Floats move at TransitionSpeed units per second of clip time rather than over a
                // fixed duration. For example, going from 0 to 4 at speed 2 gives 2 after 1 s and
                // stays at 4 from 2 s on. Equal values give t = 1.
                float diff = Mathf.Abs(f2 - f1);
                float deltaStep = Mathf.Min(diff, TransitionSpeed * time);
                float equivalentT = (diff == 0) ? 1 : deltaStep / diff;
                mpb.SetFloat(property.PropertyName, Mathf.Lerp(f1, f2, equivalentT));
            }
            else if (startValue is Color c1 && endValue is Color c2)
            {
                // Colors use a fixed duration of 1 / TransitionSpeed seconds, so a speed of 0.5
                // finishes after 2 s.
                float equivalentT = Mathf.Clamp01(TransitionSpeed * time);
                mpb.SetColor(property.PropertyName, Color.Lerp(c1, c2, equivalentT));
            }
            else if (startValue is Vector4 v1 && endValue is Vector4 v2)
            {
                // Vectors use the same fixed-duration rule as colors.
                float equivalentT = Mathf.Clamp01(TransitionSpeed * time);
                mpb.SetVector(property.PropertyName, Vector4.Lerp(v1, v2, equivalentT));
            }
        }

        renderer.SetPropertyBlock(mpb);
    }
}
