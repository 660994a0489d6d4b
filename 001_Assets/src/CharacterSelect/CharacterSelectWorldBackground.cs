/*
 * Colors and animates one selector's background and floor images according to that selector's
 * location. SetSelectorLocation sets a base color (the CPU color or the player's highlight color)
 * for every location except Undefined and JoinMenu. StateColorOverrideData may then replace the
 * background color. Finally it picks a UIEffect preset and target intensities. Update eases each
 * effect's colorIntensity toward its target every frame. Initialize must run before a human
 * location is set, because the player color is read through the stored character select.
 */
using System.Collections.Generic;
using Coffee.UIEffects;
using Quantum;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectWorldBackground : MonoBehaviour
{
    [Header("Elements")]
    public Image BackgroundImage;
    public Image FloorImage;
    /// <summary>
    /// Entries are checked in list order, so when several contain the location the last one wins.
    /// Only the background color is overridden; the floor keeps the base color.
    /// </summary>
    public List<CharacterSelectWorldBackgroundStateData> StateColorOverrideData;
    public Color CPUColor;
    public GameObject MouseButtonChangeSkin;
    public UIEffect BackgroundUIEffect;
    public UIEffect FloorUIEffect;
    public float UIEffectIntensitySpeed = 10;
    public GameObject EditMenusElements;
    /// <summary>
    /// Keeps moves between edit-type locations, such as EditMenu to CostumeMenu, from reloading the
    /// edit preset and resetting its fade back to 0.
    /// </summary>
    private bool editPresetActive;
    private float floorUIEffectTargetIntensity;
    private float backgroundUIEffectTargetIntensity;

    private CharacterSelectBase characterSelect;

    public virtual void Initialize(CharacterSelectBase characterSelect)
    {
        this.characterSelect = characterSelect;
    }

    public void SetSelectorLocation(CharacterSelectorLocation location, int selectorNumber, int playerIndex, bool isCPU)
    {
        switch (location)
        {
            case CharacterSelectorLocation.Undefined:
            case CharacterSelectorLocation.JoinMenu:
                break;
            default:
                if (isCPU)
                {
                    BackgroundImage.color = CPUColor;
                    FloorImage.color = CPUColor;
                }
                else
                {
                    Color playerColor = characterSelect.PlayerHighlights.GetPlayerHighlight(playerIndex).Color;
                    BackgroundImage.color = playerColor;
                    FloorImage.color = playerColor;
                }
                break;
        }

        foreach (var colorData in StateColorOverrideData)
        {
            if (colorData.Locations.Contains(location))
            {
                BackgroundImage.color = colorData.BackgroundColor;
            }
        }

        switch (location)
        {
            case CharacterSelectorLocation.EditMenu:
            case CharacterSelectorLocation.ControlsMenu:
            case CharacterSelectorLocation.CPUDifficulty:
            case CharacterSelectorLocation.CostumeMenu:
            case CharacterSelectorLocation.RunnerMenu:
                if (!editPresetActive)
                {
                    editPresetActive = true;
                    BackgroundUIEffect.LoadPreset("EditBackgrounds");
                    BackgroundUIEffect.colorIntensity = 0;
                    backgroundUIEffectTargetIntensity = 1;
                    // In edit locations the floor effect fades out while the background effect
                    // fades in.
                    floorUIEffectTargetIntensity = 0;
                    EditMenusElements.SetActive(true);
                }
                break;
            case CharacterSelectorLocation.Ready:
                editPresetActive = false;
                string presetName = "";
                if (isCPU)
                {
                    presetName = "CPUReadyPreset";
                }
                else
                {
                    // For example, selectorNumber 0 gives "Player1ReadyPreset". Both images load
                    // the same preset.
                    presetName = "Player" + (selectorNumber + 1) + "ReadyPreset";
                }
                BackgroundUIEffect.LoadPreset(presetName);
                FloorUIEffect.LoadPreset(presetName);
                // Both intensities restart at 0 and fade toward 1 in Update.
                BackgroundUIEffect.colorIntensity = 0;
                FloorUIEffect.colorIntensity = 0;
                backgroundUIEffectTargetIntensity = 1;
                floorUIEffectTargetIntensity = 1;
                EditMenusElements.SetActive(false);
                break;
            default:
                editPresetActive = false;
                floorUIEffectTargetIntensity = 0;
                backgroundUIEffectTargetIntensity = 0;
                EditMenusElements.SetActive(false);
                break;
        }          
    }

    private void Update()
    {
        if(floorUIEffectTargetIntensity != FloorUIEffect.colorIntensity)
        {
            // Mathf.Lerp clamps its factor to 0–1. At speed 10 and 60 fps the factor is about
            // 0.167, so each frame closes about a sixth of the remaining gap. If a frame makes the
            // factor reach 1, the value lands on the target.
            FloorUIEffect.colorIntensity = Mathf.Lerp(FloorUIEffect.colorIntensity, floorUIEffectTargetIntensity, UIEffectIntensitySpeed * Time.deltaTime);
        }

        if(backgroundUIEffectTargetIntensity != BackgroundUIEffect.colorIntensity)
        {
            BackgroundUIEffect.colorIntensity = Mathf.Lerp(BackgroundUIEffect.colorIntensity, backgroundUIEffectTargetIntensity, UIEffectIntensitySpeed * Time.deltaTime);
        }
    }
}
