/*
 * Drives the visibility and colour tinting of a set of renderers through per-slot material
 * property blocks, so the shared materials themselves are not modified. Tints are looked up by
 * hash in TintActionsContainer and run in four independent categories (entity, status, gameplay,
 * overall), each tracked by its own ActiveTint. PlayTint stores the tint and switches that
 * category's shader flag on. Update then advances every running category through ApplyTint, which
 * writes a colour scaled by the tint's curve. A finished tint or a StopTint call ends in
 * ClearTint, which resets the colour to white and turns the flag off.
 */
using UnityEngine;
using System;
using Quantum;


public class GameEntityRenderManager : MonoBehaviour
{
    // Objects

    public GameEntityRenderer[] Objects = new GameEntityRenderer[0];
    public TintData TintActionsContainer;

    // Shared material block
    private MaterialPropertyBlock materialPropertyBlock;

    // Hashed shader variables for performance

    private static readonly int overallTintBoolParamID = Shader.PropertyToID("_Overall_Tint_Bool");
    private static readonly int overallTintParamID = Shader.PropertyToID("_Overall_Tint");

    private static readonly int gameplayTintBoolParamID = Shader.PropertyToID("_Gameplay_Tint_Bool");
    private static readonly int gameplayTintParamID = Shader.PropertyToID("_Gameplay_Tint");
    private static readonly int gameplayTintDarkParamID = Shader.PropertyToID("_GameplayDarkcolor");

    private static readonly int statusTintBoolParamID = Shader.PropertyToID("_Status_Tint_Bool");
    private static readonly int statusTintParamID = Shader.PropertyToID("_Status_Tint");
    private static readonly int statusTintDarkParamID = Shader.PropertyToID("_StatusDarkcolor");


    private static readonly int entityTintBoolParamID = Shader.PropertyToID("_Character_Tint_Bool");
    private static readonly int entityTintParamID = Shader.PropertyToID("_Character_Tint");
    private static readonly int entityTintDarkParamID = Shader.PropertyToID("_CharacterDarkcolor");

    public bool IsVisible { get; set; }

    /// <summary>
    /// Each category keeps its own tint, elapsed time and running flag. Tints of different
    /// categories can therefore overlap, while a new tint in the same category replaces the old
    /// one.
    /// </summary>
    private ActiveTint overallTint;
    public Tint CurrentOverallTint { get => this.overallTint.CurrentTint; }
    private ActiveTint statusTint;
    public Tint CurrentStatusTint { get => this.statusTint.CurrentTint; }
    private ActiveTint gameplayTint;
    public Tint CurrentGameplayTint { get => this.gameplayTint.CurrentTint; }
    private ActiveTint entityTint;
    public Tint CurrentEntityTint { get => this.entityTint.CurrentTint; }

    /// <summary>
    /// This single property block is reused for every renderer and material slot; SetTintColor and
    /// SetTintBool write through it, so they can only run after Awake.
    /// </summary>
    private void Awake()
    {
        this.materialPropertyBlock = new MaterialPropertyBlock();
    }

    /// <summary>
    /// Enables or disables the Renderer components only and leaves their GameObjects active. Null
    /// entries are logged and skipped, so one bad slot does not stop the rest.
    /// </summary>
    public void ToggleVisibility(bool visible)
    {
        this.IsVisible = visible;

        for (int i = 0; i < this.Objects.Length; i++)
        {
            if (this.Objects[i].Target == null)
            {
                Debug.LogError("Error, there is a null renderer in " + base.name, this);
            }
            else
            {
                this.Objects[i].Target.enabled = visible;
            }
        }
    }

    /// <summary>
    /// Linear search by hash: only the first matching tint plays, and an unknown hash does nothing.
    /// The category is stopped first so the previous tint's colour and flag are cleared. The new
    /// tint is stored before SetBooleanAllMaterials because SetTintBool reads the category's
    /// current tint to set the dark-colour flag.
    /// </summary>
    public void PlayTint(int tintHash)
    {
        for (int i = 0; i < this.TintActionsContainer.Tints.Count; i++)
        {
            if (this.TintActionsContainer.Tints[i].TintID.Hash == tintHash)
            {
                Tint tint = this.TintActionsContainer.Tints[i];

                this.StopTint(tint.TintCategory);
                if (tint.TintCategory == TintCategories.Entity)
                {
                    this.entityTint.CurrentTint = tint;
                    this.entityTint.Tinting = true;
                    this.entityTint.TintCounter = 0f;
                }
                else if (tint.TintCategory == TintCategories.Status)
                {
                    this.statusTint.CurrentTint = tint;
                    this.statusTint.Tinting = true;
                    this.statusTint.TintCounter = 0f;
                }
                else if (tint.TintCategory == TintCategories.Gameplay)
                {
                    this.gameplayTint.CurrentTint = tint;
                    this.gameplayTint.Tinting = true;
                    this.gameplayTint.TintCounter = 0f;
                }
                else if (tint.TintCategory == TintCategories.Overall)
                {
                    this.overallTint.CurrentTint = tint;
                    this.overallTint.Tinting = true;
                    this.overallTint.TintCounter = 0f;
                }

                this.SetBooleanAllMaterials(true, tint.TintCategory);
                break;

            }
        }
    }

    /// <summary>
    /// The running state is cleared before ClearTint, so Update stops advancing this category and
    /// the dark-colour switch is written as 0. A category not listed here still reaches ClearTint.
    /// </summary>
    public void StopTint(TintCategories tintCategory)
    {
        if (tintCategory == TintCategories.Entity)
        {
            this.entityTint.Tinting = false;
            this.entityTint.CurrentTint = default;
        }
        else if (tintCategory == TintCategories.Status)
        {
            this.statusTint.Tinting = false;
            this.statusTint.CurrentTint = default;
        }
        else if (tintCategory == TintCategories.Gameplay)
        {
            this.gameplayTint.Tinting = false;
            this.gameplayTint.CurrentTint = default;
        }
        else if (tintCategory == TintCategories.Overall)
        {
            this.overallTint.Tinting = false;
            this.overallTint.CurrentTint = default;
        }
        this.ClearTint(tintCategory);
    }

    /// <summary>
    /// currentFrame receives the elapsed seconds from ApplyTint, so the curve's time axis is in
    /// seconds. Red, green and blue are each passed to MapRange with a 0..1 source range and a
    /// target range from 0 to that channel of TintColor; alpha stays as in TintColor.
    /// </summary>
    public void ApplyColor(Tint tintAction, float currentFrame)
    {
        float progress = tintAction.Curve.Evaluate(currentFrame);
        Color color = tintAction.TintColor;

        float lowestScalar = 0f;
        color.r = MathUtils.MapRange(progress, 0f, 1f, lowestScalar, tintAction.TintColor.r);
        color.g = MathUtils.MapRange(progress, 0f, 1f, lowestScalar, tintAction.TintColor.g);
        color.b = MathUtils.MapRange(progress, 0f, 1f, lowestScalar, tintAction.TintColor.b);

        this.TintAllMaterials(color, tintAction.TintCategory);

    }

    /// <summary>
    /// The colour is written for the time before this frame's deltaTime is added, so the first
    /// update samples the curve at 0. The end is the time of the curve's last key. Example: with a
    /// last key at 0.5 and a steady deltaTime of 0.02, the end is reached after about 25 updates;
    /// the tint then restarts at 0 when looping, or stops and clears its category. The caller must
    /// store the returned value, as Update does.
    /// </summary>
    public ActiveTint ApplyTint(ActiveTint activeTint)
    {
        Tint tintAction = activeTint.CurrentTint;
        this.ApplyColor(tintAction, activeTint.TintCounter);
        activeTint.TintCounter += UnityEngine.Time.deltaTime;
        float tintEnd = tintAction.Curve[tintAction.Curve.length - 1].time;
        if (activeTint.TintCounter >= tintEnd)
        {
            if (tintAction.Loop == true)
            {
                activeTint.TintCounter = 0f;
            }
            else
            {
                activeTint.Tinting = false;
                this.ClearTint(tintAction.TintCategory);
            }

        }
        return activeTint;

    }
    /// <summary>
    /// Each category writes only its own shader properties, so the order in which they are advanced
    /// here does not change the result.
    /// </summary>
    private void Update()
    {
        if (this.statusTint.Tinting == true)
        {
            this.statusTint = this.ApplyTint(this.statusTint);
        }
        if (this.entityTint.Tinting == true)
        {
            this.entityTint = this.ApplyTint(this.entityTint);
        }
        if (this.gameplayTint.Tinting == true)
        {
            this.gameplayTint = this.ApplyTint(this.gameplayTint);
        }
        if (this.overallTint.Tinting == true)
        {
            this.overallTint = this.ApplyTint(this.overallTint);
        }
    }

    public void TintAllMaterials(Color color, TintCategories tintCategory)
    {
        for (int i = 0; i < this.Objects.Length; i++)
        {
            if (this.Objects[i].Target == null)
            {
                Debug.LogError("Error, there is a null renderer in " + base.name, this);
            }
            else
            {
                this.SetTintColor(color, this.Objects[i].Target, tintCategory);
            }
        }
    }


    /// <summary>
    /// The colour is reset to white before the flag is set. Switching a category on therefore
    /// starts from white until Update writes the first curve colour, and switching it off leaves
    /// white behind.
    /// </summary>
    public void SetBooleanAllMaterials(bool active, TintCategories tintCategory)
    {
        for (int i = 0; i < this.Objects.Length; i++)
        {
            if (this.Objects[i].Target == null)
            {
                Debug.LogError("Error, there is a null renderer in " + base.name, this);
            }
            else
            {
                this.SetTintColor(Color.white, this.Objects[i].Target, tintCategory);
                this.SetTintBool(active, this.Objects[i].Target, tintCategory);

            }
        }
    }

    /// <summary>
    /// Works per material slot, and only slots whose shared material has the property are touched.
    /// The block is first filled with that slot's existing overrides, so other properties already
    /// set on the slot survive the write back.
    /// </summary>
    public void SetTintColor(Color color, Renderer renderer, TintCategories tintCategory)
    {
        if (renderer != null)
        {
            int targetParamID = this.GetParameter(ParamType.Color, tintCategory);
            int materialsCount = renderer.sharedMaterials.Length;
            for (int i = 0; i < materialsCount; i++)
            {
                Material mat = renderer.sharedMaterials[i];
                if (mat.HasProperty(targetParamID))
                {
                    renderer.GetPropertyBlock(this.materialPropertyBlock, i);
                    this.materialPropertyBlock.SetColor(targetParamID, color);
                    renderer.SetPropertyBlock(this.materialPropertyBlock, i);
                }
            }
        }
    }

    /// <summary>
    /// Maps a category and a parameter kind to one of the cached shader property IDs. Any pair not
    /// listed here returns 0, including the overall category's dark colour.
    /// </summary>
    public int GetParameter(ParamType type, TintCategories tintCategory)
    {
        switch (tintCategory)
        {
            case TintCategories.Entity:
                switch (type)
                {
                    case (ParamType.Color):
                        return entityTintParamID;
                    case (ParamType.Active):
                        return entityTintBoolParamID;
                    case (ParamType.DarkColor):
                        return entityTintDarkParamID;
                    default:
                        return 0;
                }
            case TintCategories.Status:
                switch (type)
                {
                    case (ParamType.Color):
                        return statusTintParamID;
                    case (ParamType.Active):
                        return statusTintBoolParamID;
                    case (ParamType.DarkColor):
                        return statusTintDarkParamID;
                    default:
                        return 0;
                }
            case TintCategories.Gameplay:
                switch (type)
                {
                    case ParamType.Color:
                        return gameplayTintParamID;
                    case ParamType.Active:
                        return gameplayTintBoolParamID;
                    case ParamType.DarkColor:
                        return gameplayTintDarkParamID;
                    default:
                        return 0;
                }
            case TintCategories.Overall:
                switch (type)
                {
                    case ParamType.Color:
                        return overallTintParamID;
                    case ParamType.Active:
                        return overallTintBoolParamID;
                    default:
                        return 0;
                }
            default:
                return 0;
        }
    }


    /// <summary>
    /// A slot is touched only when its material has the flag property. The flag is written as 0 or
    /// 1, and in the same block the dark-colour switch is set from the category's current tint.
    /// </summary>
    public void SetTintBool(bool active, Renderer renderer, TintCategories tintCategory)
    {
        if (renderer != null)
        {
            int targetTintParamID = GetParameter(ParamType.Active, tintCategory);
            int darkColorParamID = GetParameter(ParamType.DarkColor, tintCategory);
            int materialsCount = renderer.sharedMaterials.Length;
            for (int i = 0; i < materialsCount; i++)
            {
                Material mat = renderer.sharedMaterials[i];
                if (mat.HasProperty(targetTintParamID))
                {
                    renderer.GetPropertyBlock(this.materialPropertyBlock, i);
                    materialPropertyBlock.SetInt(targetTintParamID, Convert.ToInt32(active));
                    switch (tintCategory)
                    {
                        case TintCategories.Gameplay:
                            SetDarkColor(active, this.CurrentGameplayTint, darkColorParamID);
                            break;
                        case TintCategories.Status:
                            SetDarkColor(active, this.CurrentStatusTint, darkColorParamID);
                            break;
                        case TintCategories.Entity:
                            SetDarkColor(active, this.CurrentEntityTint, darkColorParamID);
                            break;
                        case TintCategories.Overall:
                            SetDarkColor(active, this.CurrentOverallTint, darkColorParamID);
                            break;
                    }
                    renderer.SetPropertyBlock(this.materialPropertyBlock, i);
                }
            }
        }
    }

    /// <summary>
    /// Writes 1 only when the tint asks for a dark colour and the category is being switched on; in
    /// every other case it writes 0, so clearing a tint always turns the switch off.
    /// </summary>
    private void SetDarkColor(bool active, Tint tint, int paramDarkColorID)
    {
        if (tint.DarkColor && active)
        {
            this.materialPropertyBlock.SetInt(paramDarkColorID, 1);
        }
        else
        {
            this.materialPropertyBlock.SetInt(paramDarkColorID, 0);
        }
    }

    private void ClearTint(TintCategories tintCategory)
    {
        this.SetBooleanAllMaterials(false, tintCategory);
    }

}
