/*
 * Blends the scene lights, the ambient RenderSettings and two fog renderers' shader colors from
 * their current values toward a lighting preset chosen by hash. ApplyPreset looks the preset up in
 * LightingPresets and records each current value as a start. It then stores the targets and resets
 * a timer and flag for each channel. Update advances each active channel by Time.deltaTime, passes
 * elapsed over duration through an AnimationCurve and lerps, clearing the flag once that ratio
 * reaches 1. Light state lives in SceneLight entries, while ambient and fog state live in fields
 * here. OnEnable must run before ApplyPreset, or the fog step is skipped because its property
 * block is unallocated.
 */
using System.Collections.Generic;
using UnityEngine;
using Quantum;
using static Quantum.QuantumGame;
using UnityEngine.Rendering.Universal;

public class LightController : StellarMonoBehaviour
{
    /// <summary>
    /// Source of presets and per-light settings; ApplyPreset returns without changing anything
    /// while this is null.
    /// </summary>
    public LightingPresets LightingPresets;
    /// <summary>
    /// Supplies the duration and curve that Update reads every frame, and the ID that ReloadPreset
    /// re-applies.
    /// </summary>
    public LightingPreset CurrentLightingPreset;
    /// <summary>
    /// Each entry is matched to the preset's light settings by the hash of its ID.
    /// </summary>
    public List<SceneLight> Scenelights;
    public Renderer NearFogRenderer;
    public Renderer FarFogRenderer;
    public bool EditMode;

    /// <summary>
    /// Start and target of the ambient channel, covering the three ambient colors, the fog color
    /// and the fog start and end distances.
    /// </summary>
    private EnvironmentColorSettings startAmbientColor;
    private EnvironmentColorSettings TargetAmbientColor;
    private float ambientTimer;
    private bool ambientTransitioning;

    private DistanceFog startNearFog;
    private DistanceFog targetNearFog;

    private DistanceFog startFarFog;
    private DistanceFog targetFarFog;
    private float fogTimer;
    private bool fogTransitioning;

    /// <summary>
    /// Overwritten by every ApplyPreset call, so a later non-instant call goes back to the preset's
    /// own duration and curve.
    /// </summary>
    private bool instantTransition;



    /// <summary>
    /// One block is shared by both fog renderers; it is refilled from each renderer before editing,
    /// so other overridden properties on that renderer survive.
    /// </summary>
    private MaterialPropertyBlock materialPropertyBlock;

    // Nombre del parámetro en el shader
    private const string FogBaseColorParam = "_BaseColor";
    private const string FogEmissionParam = "_EmissionColor";


    private void OnEnable()
    {
        materialPropertyBlock = new MaterialPropertyBlock();
        // A placeholder preset lets Update get past its null check before any preset has been
        // applied.
        CurrentLightingPreset = new LightingPreset();

        // Stops light transitions that were in flight, so a re-enabled component does not resume
        // them with stale timers.
        foreach (var item in Scenelights)
        {
            item.transitioning = false;
        }

    }


    private void Update()
    {
        if (CurrentLightingPreset == null)
        {
            return;
        }
        float duration = CurrentLightingPreset.transitionDuration;
        AnimationCurve curve = CurrentLightingPreset.transitionCurve;

        // The replacement curve returns 1 for any t, so channels that evaluate it jump to the
        // target on the first frame and finish after 0.1 s, e.g. two frames at a deltaTime of
        // 0.05.
        if (instantTransition)
        {
            duration = 0.1f;
            curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        }

        // Transición de luces
        foreach (var sceneLight in Scenelights)
        {
            Light light = sceneLight.LightReference;

            if (!sceneLight.transitioning || light == null)
                continue;

            sceneLight.transitionTimer += Time.deltaTime;
            // t is elapsed time over duration, clamped to 0..1; with a duration of 0 and a
            // positive deltaTime it clamps to 1 and the transition ends in one frame.
            float t = Mathf.Clamp01(sceneLight.transitionTimer / duration);
            float curveValue = CurrentLightingPreset.transitionCurve.Evaluate(t);


            light.color = Color.Lerp(sceneLight.startColor, sceneLight.TargetColor, curveValue);
            light.intensity = Mathf.Lerp(sceneLight.startIntensity, sceneLight.TargetIntensity, curveValue);
            light.transform.rotation = Quaternion.Slerp(sceneLight.startRotation, sceneLight.targetRotation, curveValue);

            // The last write uses t = 1, so the final value is whatever the curve returns at 1.
            if (t >= 1f)
            {
                sceneLight.transitioning = false;
            }
        }

        // Transición del ambiente
        if (ambientTransitioning)
        {
            ambientTimer += Time.deltaTime;
            float t = Mathf.Clamp01(ambientTimer / duration);
            float curveValue = curve.Evaluate(t);

            RenderSettings.ambientSkyColor = Color.Lerp(startAmbientColor.SkyColor, TargetAmbientColor.SkyColor, curveValue);
            RenderSettings.ambientEquatorColor = Color.Lerp(startAmbientColor.EquatorColor, TargetAmbientColor.EquatorColor, curveValue);
            RenderSettings.ambientGroundColor = Color.Lerp(startAmbientColor.GroundColor, TargetAmbientColor.GroundColor, curveValue);
            RenderSettings.fogColor = Color.Lerp(startAmbientColor.FogColor, TargetAmbientColor.FogColor, curveValue);
            RenderSettings.fogStartDistance = Mathf.Lerp(startAmbientColor.FogStart, TargetAmbientColor.FogStart, curveValue);
            RenderSettings.fogEndDistance = Mathf.Lerp(startAmbientColor.FogEnd, TargetAmbientColor.FogEnd, curveValue);


            if (t >= 1f)
            {
                ambientTransitioning = false;
            }
        }

        // Fog advances only while both renderers are assigned; otherwise the flag stays set and
        // the timer stands still.
        if (fogTransitioning && FarFogRenderer != null && NearFogRenderer != null)
        {
            fogTimer += Time.deltaTime;
            float t = Mathf.Clamp01(fogTimer / duration);
            float curveValue = curve.Evaluate(t);



            // GetPropertyBlock overwrites the shared block with this renderer's overrides, so the
            // near and far writes do not leak into each other.
            NearFogRenderer.GetPropertyBlock(materialPropertyBlock);

            materialPropertyBlock.SetColor(FogBaseColorParam, Color.Lerp(startNearFog.BaseColor, targetNearFog.BaseColor, curveValue));
            materialPropertyBlock.SetColor(FogEmissionParam, Color.Lerp(startNearFog.EmissionColor, targetNearFog.EmissionColor, curveValue));

            NearFogRenderer.SetPropertyBlock(materialPropertyBlock);


            FarFogRenderer.GetPropertyBlock(materialPropertyBlock);

            materialPropertyBlock.SetColor(FogBaseColorParam, Color.Lerp(startFarFog.BaseColor, targetFarFog.BaseColor, curveValue));
            materialPropertyBlock.SetColor(FogEmissionParam, Color.Lerp(startFarFog.EmissionColor, targetFarFog.EmissionColor, curveValue));

            FarFogRenderer.SetPropertyBlock(materialPropertyBlock);



            if (t >= 1f)
            {
                fogTransitioning = false;
            }
        }


    }

    /// <summary>
    /// Re-applies the current preset, looked up by its hash, in instant mode.
    /// </summary>
    public void ReloadPreset()
    {
        ApplyPreset(CurrentLightingPreset.PresetID.Hash, true);
    }


    /// <summary>
    /// An unknown hash leaves every target, timer and flag as it was, although instantTransition is
    /// still overwritten first.
    /// </summary>
    public void ApplyPreset(float hashID, bool InstantChange = false)
    {
        if (LightingPresets == null)
        {
            return;
        }
        instantTransition = InstantChange;

        if (LightingPresets.GetLightingPreset(hashID, out LightingPreset levelPreset))
        {
            // The current preset is replaced before any channel restarts, so transitions already
            // running switch at once to the new preset's duration.
            CurrentLightingPreset = levelPreset;
            // Recorrer todas las luces en la lista
            foreach (var sceneLight in Scenelights)
            {
                // Verificar si la luz tiene configuraciones en el LightingPreset
                if (sceneLight.LightReference != null &&
                    LightingPresets.GetLightSettings(levelPreset, sceneLight.ID.Hash, out LightSettings lightSettings))
                {

                    // Lights with no reference, or with no settings in this preset, are skipped,
                    // and any transition they already have keeps running.
                    Light light = sceneLight.LightReference;              
                    // Iniciar o actualizar transición
                    sceneLight.startColor = light.color;
                    sceneLight.startIntensity = light.intensity;
                    // Because the start comes from the light's live values, a preset applied
                    // mid-transition blends on from where the light is now, with the timer
                    // restarted.
                    sceneLight.transitionTimer = 0f;
                    sceneLight.transitioning = true;
                    sceneLight.startRotation = light.transform.rotation;
                    sceneLight.targetRotation = Quaternion.Euler(lightSettings.LightRotation);

                    // Guardar los valores deseados
                    sceneLight.TargetColor = lightSettings.LightColor;
                    sceneLight.TargetIntensity = lightSettings.LightIntensity;
                }

            }

            // Ambient and fog restart only when the preset flags them; otherwise a running
            // transition carries on.
            if (levelPreset.ModifyEnviorementColorSettings)
            {

                // Guardar el color base
                startAmbientColor.SkyColor = RenderSettings.ambientSkyColor;
                startAmbientColor.EquatorColor = RenderSettings.ambientEquatorColor;
                startAmbientColor.GroundColor = RenderSettings.ambientGroundColor;
                startAmbientColor.FogColor = RenderSettings.fogColor;
                startAmbientColor.FogStart = RenderSettings.fogStartDistance;
                startAmbientColor.FogEnd = RenderSettings.fogEndDistance;

                TargetAmbientColor.SkyColor = levelPreset.EnvColor.SkyColor;
                TargetAmbientColor.EquatorColor = levelPreset.EnvColor.EquatorColor;
                TargetAmbientColor.GroundColor = levelPreset.EnvColor.GroundColor;
                TargetAmbientColor.FogColor = levelPreset.EnvColor.FogColor;
                TargetAmbientColor.FogStart = levelPreset.EnvColor.FogStart;
                TargetAmbientColor.FogEnd = levelPreset.EnvColor.FogEnd;
                // Iniciar la transición de ambiente
                ambientTimer = 0f;
                ambientTransitioning = true;

            }

            // The start colors are read from each renderer's property block rather than from its
            // material.
            if (levelPreset.ModifyFogColor && materialPropertyBlock != null)
            {
                NearFogRenderer.GetPropertyBlock(materialPropertyBlock);
                startNearFog.BaseColor = materialPropertyBlock.GetColor(FogBaseColorParam);
                startNearFog.EmissionColor = materialPropertyBlock.GetColor(FogEmissionParam);

                targetNearFog.BaseColor = levelPreset.NearFog.BaseColor;
                targetNearFog.EmissionColor = levelPreset.NearFog.EmissionColor;

                FarFogRenderer.GetPropertyBlock(materialPropertyBlock);
                startFarFog.BaseColor = materialPropertyBlock.GetColor(FogBaseColorParam);
                startFarFog.EmissionColor = materialPropertyBlock.GetColor(FogEmissionParam);

                targetFarFog.BaseColor = levelPreset.NearFog.BaseColor;
                targetFarFog.EmissionColor = levelPreset.NearFog.EmissionColor;

                fogTimer = 0f;
                fogTransitioning = true;
            }

        }

    }


}

/// <summary>
/// Serializable so the list can be edited in the Inspector; the hidden fields are runtime
/// transition state, written by ApplyPreset and advanced by Update.
/// </summary>
[System.Serializable]

public class SceneLight
{
    public HashString ID;
    public Light LightReference;

    [HideInInspector]
    public Color startColor;
    [HideInInspector]
    public Color TargetColor;
    [HideInInspector]
    public float startIntensity;
    [HideInInspector]
    public float TargetIntensity;

    [HideInInspector]
    public Quaternion startRotation;
    [HideInInspector]
    public Quaternion targetRotation;
    /// <summary>
    /// Seconds since ApplyPreset last restarted this light, divided by the preset duration in
    /// Update.
    /// </summary>
    [HideInInspector]
    public float transitionTimer;
    [HideInInspector]
    public bool transitioning;


}
