/*
 * Draws debug overlays for combat hurtboxes, hitboxes and environment collision boxes (ECBs) using
 * Shapes' immediate-mode drawing. Each Quantum view update clears and refills the three visual
 * lists from the predicted frame. DrawShapes then reads those lists each camera pass and draws
 * only the categories whose visibility flags are on. The Save* methods also append to the same
 * lists, and each adds a TextElement so that identifier labels pair with visuals by index. Clear
 * disposes those text elements.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

using Shapes;
using Quantum;
using Quantum.Collections;

public class ShapesCollisionVisualizer : ImmediateModeShapeDrawer, IStellarCollisionsVisualizer
{
    public bool HurtBoxesVisible;
    public bool HitboxesVisible;
    public bool EnvironmentCollisionBoxesVisible;

    [HideInInspector]
    public bool DrawIdentifiers;

    public StellarCollisionsVisualizerData VisualizerData;

    /// <summary>
    /// The text-element lists are filled only by the Save* methods and emptied only by Clear, so
    /// their counts can differ from the visual lists that OnUpdateView rebuilds.
    /// </summary>
    private List<HurtBoxVisualInstance> hurtBoxVisuals = new List<HurtBoxVisualInstance>();
    private List<TextElement> hurtBoxesTextElements = new List<TextElement>();
    private List<HitBoxVisualInstance> hitBoxVisuals = new List<HitBoxVisualInstance>();
    private List<TextElement> hitBoxesTextElements = new List<TextElement>();
    private List<ECBVisualInstance> ecbVisuals = new List<ECBVisualInstance>();

    private void Awake()
    {
        // With onlyIfActiveAndEnabled false, the callback still fires while this component is
        // disabled, so the lists keep tracking the simulation.
        QuantumCallback.Subscribe<CallbackUpdateView>(this, OnUpdateView, onlyIfActiveAndEnabled: false);
    }

    /* Called on Every Frame */
    unsafe void OnUpdateView(CallbackUpdateView callback)
    {
        // Lists are rebuilt from scratch each update; anything added earlier through the Save*
        // methods is dropped here.
        hurtBoxVisuals.Clear();
        hitBoxVisuals.Clear();
        ecbVisuals.Clear();

        // The predicted frame shows the newest local state, not the verified one.
        Frame f = callback.Game.Frames.Predicted;

        /* Populate Hurtboxes and Hitboxes */
        var combatants = f.Filter<Combat>();

        while (combatants.NextUnsafe(out _, out var combat))
        {
            // Inactive combatants add no hurtboxes or hitboxes at all.
            if (!combat->Active) continue;

            // These combatant-wide flags are OR'd with each hurtbox's own flags. For example, an
            // invincible combatant draws every one of its hurtboxes as invincible, even those with
            // IsInvincible false.
            bool intangible = combat->HasIntangibility();
            bool invincible = combat->HasInvincibility();

            /* Hurtboxes */
            if (f.TryResolveList(combat->HurtBoxes, out QList<HurtBox> hurtBoxes))
            {
                for (int h = 0; h < hurtBoxes.Count; ++h)
                {
                    var hurtBox = hurtBoxes.GetPointer(h);
                    hurtBoxVisuals.Add(new HurtBoxVisualInstance
                    (
                        pointA: FPMathUtils.ToUnityVector3(hurtBox->PointA),
                        pointB: FPMathUtils.ToUnityVector3(hurtBox->PointB),
                        radius: hurtBox->Radius.AsFloat,
                        isIntangible: intangible || hurtBox->IsIntangible,
                        isInvincible: invincible || hurtBox->IsInvincible
                    ));
                }
            }

            /* Hitboxes */
            if (f.TryResolveList(combat->HitBoxes, out QList<HitBox> hitBoxes))
            {
                for (int h = 0; h < hitBoxes.Count; ++h)
                {
                    var hitBox = hitBoxes.GetPointer(h);

                    // Only active hitboxes are drawn, while every resolved hurtbox is drawn.
                    if (!hitBox->Active) continue;

                    hitBoxVisuals.Add(new HitBoxVisualInstance
                    (
                        hitBoxType: hitBox->HitBoxType,
                        hitBoxPriority: hitBox->Priority,
                        currentPosition: FPMathUtils.ToUnityVector3(hitBox->CurrentPosition),
                        previousPosition: FPMathUtils.ToUnityVector3(hitBox->PreviousPosition),
                        radius: hitBox->Radius.AsFloat
                    ));
                }
            }
        }

        /* Populate ECBs */
        var bodies = f.Filter<PhysicsBody, Transform2D>();

        while (bodies.NextUnsafe(out _, out var body, out var transform))
        {
            // Bodies with Active false get no ECB outline.
            if (!body->Active) continue;

            ecbVisuals.Add(new ECBVisualInstance(

                FPMathUtils.ToUnityVector3(body->ECB.GlobalTop(transform)),
                FPMathUtils.ToUnityVector3(body->ECB.GlobalBottom(transform)),
                FPMathUtils.ToUnityVector3(body->ECB.GlobalLeft(transform)),
                FPMathUtils.ToUnityVector3(body->ECB.GlobalRight(transform)),
                FPMathUtils.ToUnityVector3(transform->Position)
                ));
        }
    }

    /* Called on Every Frame */
    public override void DrawShapes(Camera cam)
    {
        // AfterRendering combined with ZTest Always makes the overlays draw on top of scene
        // geometry regardless of depth.
        using (Draw.Command(cam, RenderPassEvent.AfterRendering))
        {
            Draw.ZTest = CompareFunction.Always;
            Draw.BlendMode = ShapesBlendMode.Transparent;

            // Hurtboxes
            if (HurtBoxesVisible)
            {
                for (int i = 0; i < hurtBoxVisuals.Count; ++i)
                {
                    hurtBoxVisuals[i].DrawHurtbox(VisualizerData);

                    if (DrawIdentifiers)
                    {
                        // The index guard is needed because the text-element list may be shorter
                        // than the visual list that OnUpdateView rebuilt.
                        if (i < hurtBoxesTextElements.Count)
                        {
                            hurtBoxVisuals[i].DrawIdentifier(VisualizerData, hurtBoxesTextElements[i]);
                        }
                    }

                }
            }

            // Hitboxes
            if (HitboxesVisible)
            {
                for (int i = 0; i < hitBoxVisuals.Count; ++i)
                {
                    hitBoxVisuals[i].DrawInterpolation(VisualizerData);
                }

                // Endpoints are drawn in a second pass, so with depth testing off they appear over
                // every interpolation line rather than only over their own.
                for (int i = 0; i < hitBoxVisuals.Count; ++i)
                {
                    hitBoxVisuals[i].DrawEndpoint(VisualizerData);

                    if (DrawIdentifiers)
                    {
                        if (i < hitBoxesTextElements.Count)
                        {
                            hitBoxVisuals[i].DrawIdentifier(VisualizerData, hitBoxesTextElements[i]);
                        }
                    }
                }
            }

            // Environment Collision Boxes
            if (EnvironmentCollisionBoxesVisible)
            {
                foreach (var visual in ecbVisuals)
                {
                    visual.DrawShape(VisualizerData);
                    visual.DrawRoot(VisualizerData);
                }
            }
        }
    }

    public void Initialize(StellarCollisionsVisualizerData visualizerData)
    {
        VisualizerData = visualizerData;

        // Initialize turns identifier labels on, although the field is hidden in the inspector.
        DrawIdentifiers = true;

        // This disable and re-enable cycle re-runs the drawer's enable logic after the visualizer
        // data has been replaced.
        OnDisable();
        OnEnable();
    }

    public void Clear()
    {
        hurtBoxVisuals.Clear();

        // Text elements are disposed before their list is cleared so that none are dropped
        // undisposed.
        for(int i =0; i < hitBoxesTextElements.Count; ++i)
        {
            hitBoxesTextElements[i].Dispose();
        }
        hitBoxesTextElements.Clear();
        hitBoxVisuals.Clear();

        for (int i = 0; i < hurtBoxesTextElements.Count; ++i)
        {
            hurtBoxesTextElements[i].Dispose();
        }
        hurtBoxesTextElements.Clear();
        ecbVisuals.Clear();
    }

    /* Called by Collisions System */
    public void SaveHitBoxVisualInstance(HitBoxVisualInstance hitBoxVisualsData)
    {
        hitBoxVisuals.Add(hitBoxVisualsData);
        // Each saved hitbox gets its own TextElement at the same index, which DrawShapes uses for
        // its identifier.
        hitBoxesTextElements.Add(new TextElement());
    }

    public void SaveHurtBoxVisualInstance(HurtBoxVisualInstance hurtBoxVisualsData)
    {
        hurtBoxVisuals.Add(hurtBoxVisualsData);
        hurtBoxesTextElements.Add(new TextElement());
    }

    public void SaveECBVisualInstance(ECBVisualInstance ecbVisualsData)
    {
        ecbVisuals.Add(ecbVisualsData);
    }

    public bool GetECBsVisible()
    {
        return EnvironmentCollisionBoxesVisible;
    }

    public void SetECBsVisible(bool value)
    {
        EnvironmentCollisionBoxesVisible = value;
    }

    public bool GetHurtBoxesVisible()
    {
        return HurtBoxesVisible;
    }

    public void SetHurtBoxesVisible(bool value)
    {
        HurtBoxesVisible = value;
    }

    public bool GetHitBoxesVisible()
    {
        return HitboxesVisible;
    }

    public void SetHitBoxesVisible(bool value)
    {
        HitboxesVisible = value;
    }
}
