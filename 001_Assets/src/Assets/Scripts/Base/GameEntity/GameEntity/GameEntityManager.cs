/*
 * Keeps a Unity view in step with a deterministic simulation entity. OnInstantiated spawns VFX
 * under Visuals, sets up the character from the verified frame, and subscribes OnUpdateView. On
 * each view update, OnUpdateView passes the predicted frame's GameEntity to OnUpdate, which copies
 * visibility, tints, rotation, facing, scale, animation, object visibility, slot props, line
 * renderer and shake into transforms and managers, then runs the character and poll updaters.
 * Separately, LateUpdate moves this view onto the grabber's joint while it is held, caching the
 * grabber's slot transforms between frames.
 */
using Photon.Deterministic;
using Quantum;
using System;
using UnityEngine;

public class GameEntityManager : StellarMonoBehaviour
{
    public EntityView Entity;
    
    /// <summary>
    /// Optional: both OnInstantiated and OnUpdate skip the character steps when this is null.
    /// </summary>
    public StellarCharacterManager Character;
    [Header("•Additional Components")]
    public GameEntityObjectsManager ObjectsManager;
    public GameEntityRenderManager RenderersManager;
    public CustomAnimatorManager CustomAnimator;
    public SimpleLineRendererManager SimpleLineRendererManager;
    [Header("•VFX")]
    public GameObject[] VFXManagers = new GameObject[0];
    [Header("•General References")]
    public Transform MainTransform;
    public Transform RotationPivotTransform;
    public Transform RotationOffsetTransform;
    public Transform Visuals;
    /// <summary>
    /// When true, facing is also flipped through the pivot's z scale; a grabbed entity reads this
    /// on its grabber's view to decide whether to negate its own z.
    /// </summary>
    public bool ApplyMirror = true;
    [Header("•Updaters")]
    public GameEntityPollUpdater[] AdditionalPollUpdaters = new GameEntityPollUpdater[0];
    /// <summary>
    /// last facing direction, useful to be readable by other scripts for now
    /// </summary>
    private int lastFacingDirection = 0;
    /// <summary>
    /// Starts at 0, so the first update with a facing of 1 or -1 counts as a change and sets the
    /// yaw.
    /// </summary>
    public int LastFacingDirection => lastFacingDirection;

    /// <summary>
    /// last scale, useful to be readable by other scripts for now
    /// </summary>
    private FP lastScale = 0;

    #region Grabbo
    #region LastFrame Caché
    /// <summary>
    /// Cache for UpdateGrabEntityPosition: the grabber these slots belong to, plus its two slot
    /// transforms; at most one slot is kept filled at a time.
    /// </summary>
    private EntityRef lastGrabberEntityRef;
    private Transform lastGrabberItemSlot;
    private Transform lastGrabberIGrabSlot;
    #endregion
    #endregion

    public void OnInstantiated(QuantumGame game)
    {
        // The verified frame is used for the one-time character setup, while per-update work reads
        // the predicted frame.
        var frame = game.Frames.Verified;

        for (int i = 0; i < VFXManagers.Length; i++)
        {
            var instantiatedVFXManager = Instantiate(VFXManagers[i]);
            // SetParent keeps the spawned object's world pose; its local pose is zeroed only when
            // a VFXManager is found.
            instantiatedVFXManager.transform.SetParent(Visuals);
            if (instantiatedVFXManager.TryGetComponent<VFXManager>(out var vfxManager))
            {
                vfxManager.transform.localPosition = Vector3.zero;
                vfxManager.transform.localEulerAngles = Vector3.zero;
                vfxManager.Entity = Entity;
                vfxManager.Initialize();
            }
        }
        if (Character != null)
        {
            Character.OnInstantiated(frame);
        }

        // Per-update visual syncing starts only after this subscription, so nothing runs before
        // instantiation.
        QuantumCallback.Subscribe<CallbackUpdateView>(this, OnUpdateView);
    }

    private unsafe void OnUpdateView(CallbackUpdateView callback)
    {
        // The view follows the latest prediction; the change flags OnUpdate reports are discarded
        // on this path.
        var frame = callback.Game.Frames.Predicted;
        if (EntityUtils.TryGetGameEntity(frame, Entity.EntityRef, out GameEntity* gameEntity))
        {
            OnUpdate(frame, gameEntity, out _, out _);
        }
    }

    private void Awake()
    {
        if (ObjectsManager != null)
        {
            // Subscribed only with an ObjectsManager because the handler calls ClearPropSlots on
            // it.
            QuantumEvent.Subscribe<EventClearSlots>(this, OnClearPropSlots);
        }
    }

    /// <summary>
    /// The out flags are true only when this call changed the renderer visibility or the facing
    /// direction.
    /// </summary>
    public unsafe void OnUpdate(Frame frame, GameEntity* gameEntity, out bool visibilityChanged, out bool changedFacingDirection)
    {
        visibilityChanged = false;
        changedFacingDirection = false;
        CustomAnimator* customAnimator;
        if (RenderersManager != null)
        {
            var newVisibility = gameEntity->Visible;
            // Toggled only on a change, so the renderers are not touched on every update.
            if ((bool)newVisibility != RenderersManager.IsVisible)
            {
                RenderersManager.ToggleVisibility(newVisibility);
                visibilityChanged = true;
            }

            //handle tint changes
            var newEntityTint = gameEntity->ActiveEntityTint;
            // Each of the four tint channels follows one rule: when the entity's ID differs from
            // the manager's current one, a nonzero ID plays that tint and zero stops that
            // channel's category. For example, an entity tint going from 5 to 0 calls
            // StopTint(TintCategories.Entity).
            if (newEntityTint != RenderersManager.CurrentEntityTint.TintID)
            {
                //if we are still tinted
                if (newEntityTint != 0)
                {
                    RenderersManager.PlayTint(newEntityTint);
                }
                else
                {
                    RenderersManager.StopTint(TintCategories.Entity);
                }
            }

            var newGameplayTint = gameEntity->ActiveGameplayTint;
            if (newGameplayTint != RenderersManager.CurrentGameplayTint.TintID)
            {
                //if we are still tinted
                if (newGameplayTint != 0)
                {
                    RenderersManager.PlayTint(newGameplayTint);
                }
                else
                {
                    RenderersManager.StopTint(TintCategories.Gameplay);
                }
            }


            var newStatusTint = gameEntity->ActiveStatusTint;
            if (newStatusTint != RenderersManager.CurrentStatusTint.TintID)
            {
                //if we are still tinted
                if (newStatusTint != 0)
                {
                    RenderersManager.PlayTint(newStatusTint);
                }
                else
                {
                    RenderersManager.StopTint(TintCategories.Status);
                }
            }

            var newOverallTint = gameEntity->ActiveOverallTint;

            if (newOverallTint != RenderersManager.CurrentOverallTint.TintID)
            {
                //if we are still tinted
                if (newOverallTint != 0)
                {
                    RenderersManager.PlayTint(newOverallTint);
                }
                else
                {
                    RenderersManager.StopTint(TintCategories.Overall);
                }
            }
        }

        // The offset transform gets the negated pivot, so a pivot of (0, 1, 0) puts the offset at
        // (0, -1, 0) and the two local positions sum to zero.
        RotationPivotTransform.localPosition = gameEntity->RotationPivot.ToUnityVector3();
        RotationOffsetTransform.localPosition = gameEntity->RotationPivot.ToUnityVector3() * -1;

        // Rotation drives the pivot's z angle and RootRotation drives the offset's; the values go
        // in as degrees unchanged.
        RotationPivotTransform.localEulerAngles = new Vector3(0, 0, (gameEntity->Rotation).AsFloat);
        RotationOffsetTransform.localEulerAngles = new Vector3(0, 0, (gameEntity->RootRotation).AsFloat);

        if (lastFacingDirection != gameEntity->FacingDirection)
        {
            lastFacingDirection = gameEntity->FacingDirection;
            // Facing 1 gives yaw 0 and any other value gives yaw 180; with ApplyMirror, facing -1
            // also sets the pivot's z scale to -1.
            MainTransform.localEulerAngles = new Vector3(0, lastFacingDirection == 1 ? 0 : 180);
            
            if (ApplyMirror)
            {
                RotationPivotTransform.localScale = new Vector3(1, 1, lastFacingDirection);
            }

            changedFacingDirection = true;
        }

        // Written only on a change, and applied uniformly: a Scale of 1.5 gives a local scale of
        // (1.5, 1.5, 1.5).
        if (lastScale != gameEntity->Scale)
        {
            lastScale = gameEntity->Scale;
            MainTransform.localScale = Vector3.one * lastScale.AsFloat;
        }

        if (CustomAnimator != null)
        {
            if (EntityUtils.TryGetCustomAnimator(frame, gameEntity->Entity, out customAnimator))
            {
                CustomAnimator.Animate(frame, customAnimator, this, gameEntity->FacingDirection);
            }
        }

        if (ObjectsManager != null)
        {
            // These entries are applied again on every update, not only when they change.
            if (frame.TryResolveList<ObjectVisibilityData>(gameEntity->ObjectsVisibility, out var objectsVisibilityData))
            {
                for (int i = 0; i < objectsVisibilityData.Count; i++)
                {
                    var data = objectsVisibilityData.GetPointer(i);
                    ObjectsManager.SetObjectVisibility(data->RigIDHash, data->ObjectIDHash, data->Visibility, gameEntity->FacingDirection);
                }
            }

            if (frame.TryResolveList<SlotAttachmentData>(gameEntity->SlotAttachments, out var slotAttachments))
            {
                for (int i = 0; i < slotAttachments.Count; i++)
                {
                    var data = slotAttachments.GetPointer(i);
                    // Each attachment is applied first, and UpdateAttachedProps then runs once for
                    // the whole list, only when the list resolves.
                    ObjectsManager.AttachPropToSlot(data->RigIDHash, data->PropIDHash, data->Slot, gameEntity->FacingDirection);
                }

                ObjectsManager.UpdateAttachedProps(gameEntity->FacingDirection);
            }
        }

        if (this.SimpleLineRendererManager != null)
        {
            SimpleLineRenderer* simpleLineRenderer;
            if (EntityUtils.TryGetSimpleLineRenderer(frame, gameEntity->Entity, out simpleLineRenderer))
            {
                this.SimpleLineRendererManager.UpdateVisuals(simpleLineRenderer);
            }
        }

        VisualShake* visualShake;
        if (EntityUtils.TryGetVisualShake(frame, gameEntity->Entity, out visualShake))
        {
            // While ShakeFrames is above zero, Visuals gets a new offset each update: sin or cos
            // of Time.time times a random value in ±ShakePower. For example, a sine of 0.5 and a
            // random value of 0.1 give x = 0.05. Once ShakeFrames reaches zero, the offset returns
            // to zero.
            if (visualShake->ShakeFrames > 0)
            {
                var newPosition = Vector3.zero;
                if (visualShake->ShakeHorizontally)
                {
                    newPosition.x = Mathf.Sin(Time.time) * UnityEngine.Random.Range(-visualShake->ShakePower.AsFloat, visualShake->ShakePower.AsFloat);
                }

                if (visualShake->ShakeVertically)
                {
                    newPosition.y = Mathf.Cos(Time.time) * UnityEngine.Random.Range(-visualShake->ShakePower.AsFloat, visualShake->ShakePower.AsFloat);
                }
                Visuals.localPosition = newPosition;
            }
            else
            {
                Visuals.localPosition = Vector3.zero;
            }
        }

        // The character and poll updaters run last, so they see the transforms this update has
        // already set.
        if (Character != null)
        {
            Character.OnUpdate(frame, gameEntity);
        }

        for (int i = 0; i < AdditionalPollUpdaters.Length; i++)
        {
            AdditionalPollUpdaters[i].OnUpdate(frame, gameEntity);
        }
    }
    private void LateUpdate()
    {
        // Runs after Unity's Update calls for the frame, so the grab pose is applied after that
        // frame's per-update work.
        UpdateGrabEntityPosition();
    }

    /// <summary>
    /// Returns early when there is no game, when either this entity or its grabber lacks a Grab,
    /// when either GrabData asset is missing, or when this entity is not Held. The grabber's data
    /// chooses the joint, and this entity's data supplies the offset for that grabber.
    /// </summary>
    private unsafe void UpdateGrabEntityPosition()
    {
        if (simulationSystem.CurrentQuantumGame == null)
        {
            return;
        }
        var frame = simulationSystem.PredictedFrame;

        if (!EntityUtils.TryGetGrab(frame, Entity.EntityRef, out Grab* grab))
        {
            return;
        }

        if (!EntityUtils.TryGetGrab(frame, grab->GrabberEntity, out Grab* grabber))
        {
            return;
        }

        GrabData grabData;
        if (!frame.TryFindAsset(grab->GrabData, out grabData))
        {
            return;
        }


        GrabData grabberData;
        if (!frame.TryFindAsset(grabber->GrabData, out grabberData))
        {
            return;
        }

        if (grab->GrabState != GrabState.Held)
        {
            return;
        }

        EntityUtils.TryGetGameEntity(frame, grab->GrabberEntity, out GameEntity* grabberActor);
        EntityUtils.TryGetGameEntity(frame, Entity.EntityRef, out GameEntity* thisActor);

        EntityUtils.TryGetTransform(frame, grab->GrabberEntity, out Transform2D* grabberTransform);


        GameEntityManager grabberView = simulationSystem.EntityViewUpdater.GetView(grab->GrabberEntity).GetComponent<GameEntityManager>();

        FPVector3 rotOffset = FPVector3.Zero;

        FPVector3 positionOffset = FPVector3.Zero;
        FPVector3 grabberGrabPos = FPVector3.Zero;
        FPVector3 grabberGrabRot = FPVector3.Zero;
        bool mirroredJoint = false;
        Transform grabbedMovePivot = null;

        //get the attachment from the grabbed actor that we want to attach to
        if (grab->GrabMode == GrabMode.InPlaceGrab)
        {
            // InPlaceGrab uses the grabber's InPlaceGrabJoint and CarryGrab uses its
            // CarryGrabJoint; any other mode leaves the pivot null and returns.
            grabbedMovePivot = GetGrabJointTransform(grabberData.InPlaceGrabJoint, grab);
        }
        else if (grab->GrabMode == GrabMode.CarryGrab)
        {
            grabbedMovePivot = GetGrabJointTransform(grabberData.CarryGrabJoint, grab);
        }

        if (grabbedMovePivot == null)
        {
            return;
        }

        var posOffsetFloat = grabbedMovePivot.localPosition.ToFPVector3();
        // Remaps the axes (x, y, z) to (z, y, -x) and scales by the grabber's scale: a local
        // position of (1, 2, 3) at scale 2 becomes (6, 4, -2).
        positionOffset = new FPVector3(posOffsetFloat.Z, posOffsetFloat.Y, -posOffsetFloat.X) * (grabberActor->Scale);

        rotOffset = grabbedMovePivot.localEulerAngles.ToFPVector3();
        // The joint's Euler angles get the same axis remap as the position.
        rotOffset = new FPVector3(rotOffset.Z, rotOffset.Y, -rotOffset.X);

        // This entity's GrabData gives an offset keyed by the grabber's ID; its position part is
        // scaled by the grabbed entity's own scale.
        grabData.GetGrabOffset(grabberActor->ID, out grabberGrabPos, out grabberGrabRot, out FPVector3 grabberMirroredRot, out mirroredJoint);

        positionOffset += grabberGrabPos * (thisActor->Scale);

        // A grabber facing -1 mirrors both rotations by negating their Y and Z angles.
        if (grabberActor->FacingDirection == -1)
        {
            rotOffset.Y *= -1;
            rotOffset.Z *= -1;

            grabberMirroredRot.Y *= -1;
            grabberMirroredRot.Z *= -1;
        }

        // The joint rotation and the grabber's mirrored rotation are combined before GlobalPoint
        // places positionOffset.
        FPQuaternion rotationOffsetQuat = FPQuaternion.Euler(rotOffset) * FPQuaternion.Euler(grabberMirroredRot);

        var mugLocalToWorldPosition = MathUtils.GlobalPoint(grabberGrabRot, positionOffset, rotationOffsetQuat, FPVector3.One);

        if (mirroredJoint)
        {
            // With a mirrored joint, only the final orientation drops the joint rotation; the
            // position above was already computed with it.
            rotationOffsetQuat = FPQuaternion.Euler(grabberMirroredRot);
        }

        // convert to actual world position
        var finalPos = MathUtils.LocalToWorldPoint(frame, grab->GrabberEntity, grabberTransform, mugLocalToWorldPosition.ToFPVector2(), true);

        // Only X and Y come from the 2D world conversion; Z keeps the local result.
        mugLocalToWorldPosition.X = finalPos.X;
        mugLocalToWorldPosition.Y = finalPos.Y;

        if (!grabberView.ApplyMirror)
        {
            // Without mirroring on the grabber, z follows its facing: z 0.3 with facing -1 becomes
            // -0.3.
            mugLocalToWorldPosition.Z = grabberActor->FacingDirection * mugLocalToWorldPosition.Z;
        }

        // The roll is facing times the grabber's total rotation: facing -1 with a RootRotation of
        // 10 and a Rotation of 20 gives -30.
        var rotationQuat = FPQuaternion.Euler(new FPVector3(FP._0, FP._0, grabberActor->FacingDirection * (grabberActor->RootRotation + grabberActor->Rotation)));

        transform.position = mugLocalToWorldPosition.ToUnityVector3();
        transform.rotation = (rotationQuat * rotationOffsetQuat).ToUnityQuaternion();

    }

    //get the joint transform from the grabber
    private unsafe Transform GetGrabJointTransform(GrabJoint jointType, Grab* grab)
    {
        // A slot is fetched again when it is empty or when the grabber has changed; fetching one
        // slot clears the other so that the cache describes a single grabber. Joint types other
        // than these two return null.
        if (jointType == GrabJoint.IGrabSlot)
        {
            if (lastGrabberIGrabSlot == null || lastGrabberEntityRef != grab->GrabberEntity)
            {
                lastGrabberIGrabSlot = GetEntityGrabSlot(grab->GrabberEntity);
                lastGrabberEntityRef = grab->GrabberEntity;
                lastGrabberItemSlot = null;
            }

            if (lastGrabberIGrabSlot != null)
            {
                return lastGrabberIGrabSlot;
            }
        }
        else if (jointType == GrabJoint.ItemSlot)
        {
            if (lastGrabberItemSlot == null || lastGrabberEntityRef != grab->GrabberEntity)
            {
                lastGrabberItemSlot = GetEntityItemSlot(grab->GrabberEntity);
                lastGrabberEntityRef = grab->GrabberEntity;
                lastGrabberIGrabSlot = null;
            }

            if (lastGrabberItemSlot != null)
            {
                return lastGrabberItemSlot;
            }
        }

        return null;
    }
    private Transform GetEntityItemSlot(EntityRef entityRef)
    {
        // A missing view logs an error and returns null, which makes UpdateGrabEntityPosition
        // return early for that frame.
        var entityView = simulationSystem.EntityViewUpdater.GetView(entityRef);
        if (entityView != null)
        {
            return entityView.GetComponent<GameEntityManager>().ObjectsManager.ItemSlot;
        }
        Debug.LogError("Not found item slot for entity " + entityRef.Index);
        return null;
    }

    private Transform GetEntityGrabSlot(EntityRef entityRef)
    {
        // Same lookup as GetEntityItemSlot, but reads the grab slot.
        var entityView = simulationSystem.EntityViewUpdater.GetView(entityRef);
        if (entityView != null)
        {
            return entityView.GetComponent<GameEntityManager>().ObjectsManager.GrabSlot;
        }
        Debug.LogError("Not found Grab slot for entity " + entityRef.Index);
        return null;
    }

    private void OnClearPropSlots(EventClearSlots callback)
    {
        // The event carries an entity index, so it is filtered by comparing only the index.
        if (callback.EntityIndex == Entity.EntityRef.Index)
        {
            ObjectsManager.ClearPropSlots();
        }
    }
}
