/*
 * Inspector-editable asset holding the colors and sizes for drawing collision shapes: hitboxes by
 * kind, hurtboxes by state, and the diamond and root of the environment collision box.
 */
using System;
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/ShapesVisualizerData", order = 0)]
public class StellarCollisionsVisualizerData : ScriptableObject
{
    
    [Header("Hitbox")]
    public Color HitboxLow;
    public Color HitboxMedium;
    public Color HitboxHigh;
    public Color HitboxFlinchless;
    public Color RedirectHitBox;
    public Color ReflectHitBox;
    public Color GrabHitBox;
    public Color GrabHitHitBox;
    
    [Header("Hurtbox")]
    public Color HurtboxDefault;
    public Color HurtboxArmor;
    public Color HurtboxSuperArmor;
    public Color HurtboxScalingArmor;
    public Color HurtboxInvincible;
    public Color HurtboxIntangible;
    public Color HurtboxBlock;
    
    [Header("Environment Collision Box")]
    public Color ECBDiamondColor;
    public Color ECBRootColor;
    /// <summary>
    /// Each Range keeps its inspector value between 0.01 and 1, and each default lies inside that
    /// range.
    /// </summary>
    [Range(0.01f, 1)]
    public float ECBDiamondThickness = 0.02f;
    [Range(0.01f, 1)]
    public float ECBRootSize = 0.3f;
    [Range(0.01f, 1)]
    public float ECBRootThickness = 0.015f;

}
