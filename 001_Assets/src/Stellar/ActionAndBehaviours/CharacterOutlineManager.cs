/*
 * Colours or hides a character's outline according to the player's saved settings. Initialize
 * stores the character data and applies the settings once. UpdateOutlineSettings reads the colour
 * and visibility options, checks whether the character is the local player or an NPC, and picks a
 * colour. It then writes thickness and colour overrides into a MaterialPropertyBlock for the last
 * material slot of each multi-material renderer. The block is created in Awake, which must run
 * before Initialize, and overrides stay per renderer without editing shared materials.
 */
using Quantum;
using UnityEngine;

public class CharacterOutlineManager : SRMonoBehaviour
{
    public GameEntityManager GameEntityManager;

    public OutlinesData OutlinesData;

    private OutlineColor outlineColorSetting;
    private OutlineVisibility outlineVisibilitySetting;

    /// <summary>
    /// Shader property names that are read from the outline material and overridden per renderer.
    /// </summary>
    public const string OutlineColorParamID = "_Outline_Color_Default";
    public const string OutlineThicknessMultiplierParamID = "_OutlineThicknessMultiplier";

    private StellarCharacterData characterData;
    /// <summary>
    /// Reused for every renderer; it is refilled from each renderer's current block, so other
    /// overrides on that slot are kept.
    /// </summary>
    private MaterialPropertyBlock materialPropertyBlock;

    private void Awake()
    {
        materialPropertyBlock = new MaterialPropertyBlock();
    }

    public void Initialize(StellarCharacterData initialCharacterData)
    {
        characterData = initialCharacterData;
        UpdateOutlineSettings();
    }

    private unsafe void UpdateOutlineSettings()
    {
        outlineColorSetting = saveManager.Data.OutlineColor;
        outlineVisibilitySetting = saveManager.Data.OutlineVisibility;

        bool localPlayerOutline = false;
        bool npc = false;

        if (simulationManager.StellarSystem.IsLocalPlayer(characterData.PlayerRef))
        {
            localPlayerOutline = true;
        }

        // An NPC counts as a rival even when its PlayerRef is local.
        if (EntityUtils.TryGetSpeedRunnersNPC(simulationManager.StellarSystem.PredictedFrame, characterData.EntityRef, out SpeedRunnersNPC* _))
        {
            npc = true;
        }

        // Default colour indexed by spawn order, so SpawnOrder must be inside PlayerOrderColors.
        Color outlineColor = OutlinesData.PlayerOrderColors[characterData.StellarCharacter.SpawnOrder];
        bool useStoredColor = false;
        bool disableOutline = false;

        if (outlineColorSetting == OutlineColor.OriginalColor)
        {
            useStoredColor = true;
        }

        // OnlyMe hides every outline except the local player's non-NPC character.
        if (outlineVisibilitySetting == OutlineVisibility.OnlyMe && (!localPlayerOutline || npc))
        {
            disableOutline = true;
        }

        // This colour is ignored when OriginalColor is also selected, because the stored material
        // colour then takes over.
        if (outlineVisibilitySetting == OutlineVisibility.EnhanceMyVisibility)
        {
            if (localPlayerOutline && !npc)
            {
                outlineColor = OutlinesData.VisibilityEnhancedPlayerColor;
            }
            else
            {
                outlineColor = OutlinesData.VisibilityEnhancedRivalsColor;
            }
        }

        //Set outline shader last material thickness multiplier to 0 to remove the outline
        //Set outline shader last material color to initial color, or opposite player color
        for (int i = 0; i < GameEntityManager.RenderersManager.Objects.Length; i++)
        {
            GameEntityRenderer gameEtityRenderer = GameEntityManager.RenderersManager.Objects[i];

            // Only renderers with two or more materials are touched, and only their last slot.
            if (gameEtityRenderer.Target.sharedMaterials.Length > 1)
            {
                var lastIndex = gameEtityRenderer.Target.sharedMaterials.Length - 1;
                var lastMaterial = gameEtityRenderer.Target.sharedMaterials[lastIndex];

                gameEtityRenderer.Target.GetPropertyBlock(materialPropertyBlock, lastIndex);

                if (!disableOutline)
                {
                    if (lastMaterial.HasProperty(OutlineThicknessMultiplierParamID))
                    {
                        // Restores the material's own thickness, which undoes an earlier 0 written
                        // while the outline was hidden.
                        materialPropertyBlock.SetFloat(OutlineThicknessMultiplierParamID, lastMaterial.GetFloat(OutlineThicknessMultiplierParamID));
                    }

                    if (useStoredColor == true)
                    {
                        if (lastMaterial.HasProperty(OutlineColorParamID))
                        {
                            materialPropertyBlock.SetColor(OutlineColorParamID, lastMaterial.GetColor(OutlineColorParamID));
                        }
                    }
                    else
                    {
                        // Unlike the other writes, this one does not check HasProperty first.
                        materialPropertyBlock.SetColor(OutlineColorParamID, outlineColor);
                    }

                }
                else
                {
                    // A thickness of 0 hides the outline; the colour override is left as it was.
                    if (lastMaterial.HasProperty(OutlineThicknessMultiplierParamID))
                    {
                        materialPropertyBlock.SetFloat(OutlineThicknessMultiplierParamID, 0);
                    }
                }

                gameEtityRenderer.Target.SetPropertyBlock(materialPropertyBlock, lastIndex);
            }
        }
    }
}
