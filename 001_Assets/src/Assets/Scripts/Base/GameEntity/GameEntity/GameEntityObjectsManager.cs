/*
 * Drives an entity's visuals from animation data: it looks up baked per-frame visibility and blend
 * shape values and sends them, by hashed ID, to objects inside a rig or to standalone custom
 * objects. Each lookup first tries a rig by ID, using a dictionary that includes the rig's hand
 * slots and root. It falls back to the manager's CustomObjects only when no rig matches. A facing
 * direction other than 1 switches an object to its mirror counterpart when one is assigned. Props
 * are attached to slot transforms, tracked in a runtime list and repositioned by
 * UpdateAttachedProps.
 */
using Cinemachine;
using Photon.Deterministic;
using Quantum;
using System;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

/// This class is the object that handles all the visual related stuff of the Game Entities
public class GameEntityObjectsManager : MonoBehaviour
{
    public EntityRig[] Rigs = new EntityRig[0];
    public EntityObject[] CustomObjects = new EntityObject[0];
    public EntityProp[] Props = new EntityProp[0];
    public EntityJoint[] Joints = new EntityJoint[0];
    /// <summary>
    /// Built on the first rig lookup and reused afterwards; set it to null to force a rebuild after
    /// Rigs changes.
    /// </summary>
    public Dictionary<int, EntityRig> RigsIndexDict { get; set; }
    /// <summary>
    /// Baked data is applied only up to this many frames after its own frame: at 60 frames per
    /// second, about a sixth of a second.
    /// </summary>
    public const int BakedFramesMaxOffset = 10;
    public Transform PropsParent;
    public Transform SyncBone;
    public Transform ItemSlot;
    public Transform GrabSlot;
    /// <summary>
    /// Runtime-only record of props attached to slots, shared by the attach, update and clear
    /// methods.
    /// </summary>
    [NonSerialized] List<AttachedProp> activeProps = new List<AttachedProp>();

    private void OnValidate()
    {
        RefreshObjectsHash();
    }

    /// <summary>
    /// Converts clip time to a 60 fps frame, finds the nearest baked visibility and blend shape
    /// frames, and applies every object entry stored on that frame. For example, time 0.5 gives
    /// frame 30: a baked frame 25 is applied (offset 5), but a baked frame 18 is not (offset 12).
    /// </summary>
    public void UpdateRigVisualsFromAnimation(int targetRigID, float time, int facingDirection, AnimationClipData clipData)
    {
        int animationFrame = Mathf.FloorToInt(time * 60f);
        int closestVisibilityBakedFrame = clipData.GetClosestBakedVisibilityFrame(animationFrame);
        // A baked frame later than the current frame is ignored, so values are only carried
        // forward from earlier frames, never taken ahead of time.
        if (animationFrame >= closestVisibilityBakedFrame && clipData.BakedVisibilityData != null)
        {
            if (animationFrame - closestVisibilityBakedFrame <= BakedFramesMaxOffset)
            {
                for (int j = 0; j < clipData.BakedVisibilityData.Length; j++)
                {
                    var visibilityFrame = clipData.BakedVisibilityData[j];
                    if (visibilityFrame.Frame == closestVisibilityBakedFrame)
                    {
                        for (int i = 0; i < visibilityFrame.ObjectsVisibilityData.Length; i++)
                        {
                            var bakedObjectData = visibilityFrame.ObjectsVisibilityData[i];
                            {
                                SetObjectVisibility(targetRigID, bakedObjectData.MeshHash, bakedObjectData.Value, facingDirection);
                            }
                        }
                    }
                }
            }
        }

        // The blend shape pass repeats the visibility pass, with the same 60 fps conversion and
        // offset limit.
        int blendShapeExactFrame = Mathf.FloorToInt(time * 60f);
        int closestBlendShapeBakedFrame = clipData.GetClosestBakedBlendShapeFrame(animationFrame);
        if (blendShapeExactFrame >= closestBlendShapeBakedFrame && clipData.BakedBlendShapeData != null)
        {
            if ((blendShapeExactFrame - closestBlendShapeBakedFrame) <= BakedFramesMaxOffset)
            {
                for (int j = 0; j < clipData.BakedBlendShapeData.Length; j++)
                {
                    var blendShapeFrame = clipData.BakedBlendShapeData[j];
                    if (blendShapeFrame.Frame == closestBlendShapeBakedFrame)
                    {
                        for (int i = 0; i < blendShapeFrame.ObjectsBlendShapesData.Length; i++)
                        {
                            var bakedObjectData = blendShapeFrame.ObjectsBlendShapesData[i];
                            {
                                SetObjectBlendShapeValue(targetRigID, bakedObjectData.MeshHash, bakedObjectData.BlendShapesHash, bakedObjectData.Value, facingDirection);
                            }
                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// If rigID matches a rig, only that rig's objects are searched, and a missing object there is
    /// silently ignored. CustomObjects are searched only when no rig matches.
    /// </summary>
    public void SetObjectVisibility(int rigID, int objectID, bool visibility, int facingDirection = 1)
    {
        if (TryGetRig(rigID, out var entityRig))
        {
            entityRig.SetObjectVisibility(objectID, visibility, facingDirection);
        }
        else
        {
            if (TryGetObject(objectID, out var entityObject))
            {
                entityObject.SetVisibility(visibility, facingDirection);
            }
        }
    }

    /// <summary>
    /// Follows the same rig-then-custom-object routing as SetObjectVisibility.
    /// </summary>
    public void SetObjectBlendShapeValue(int rigID, int objectID, int blendShapeHash, float blendShapeValue, int facingDirection = 1)
    {
        if (TryGetRig(rigID, out var rig))
        {
            rig.SetBlendShapeValue(objectID, blendShapeHash, blendShapeValue, facingDirection);
        }
        else
        {
            if (TryGetObject(objectID, out var entityObject))
            {
                entityObject.SetBlendShapeValue(blendShapeHash, blendShapeValue, facingDirection);
            }
        }
    }

    /// <summary>
    /// SetActive is called only when the active state actually changes.
    /// </summary>
    public void SetRigVisibility(int rigID, bool visibility)
    {
        if (TryGetRig(rigID, out var rig))
        {
            if (rig.RigRoot.activeSelf != visibility)
            {
                rig.RigRoot.SetActive(visibility);
            }
        }
    }

    /// <summary>
    /// First detaches this rig's props that occupy the target slot. With TargetSlot.None it instead
    /// detaches props with the given ID and then stops, so None means "remove". Otherwise each
    /// Props entry whose hash matches is bound to the slot transform for that slot.
    /// </summary>
    public void AttachPropToSlot(int rigID, int propID, TargetSlot slot, int facingDirection)
    {
        if (TryGetRig(rigID, out var entityRig))
        {
            //Find active Attached Props and Remove them or hide them
            for (int i = activeProps.Count - 1; i > -1; i--)
            {
                var item = activeProps[i];
                if (item.RigID == rigID)
                {
                    // The loop runs backwards so that RemoveAt does not shift entries that have
                    // not been checked yet.
                    if (item.Slot == slot || (item.Prop.ID.Hash == propID && slot == TargetSlot.None))
                    {
                        ClearPropSlot(ref item.Prop);
                        activeProps.RemoveAt(i);
                    }
                }
            }

            if (slot == TargetSlot.None)
            {
                return;
            }
            //Process for attaching new props
            for (int i = 0; i < Props.Length; i++)
            {
                // The loop does not stop at the first match, so several Props sharing a hash would
                // all be attached.
                if (Props[i].ID.Hash == propID)
                {
                    AttachedProp attachedProp = new AttachedProp();
                    attachedProp.RigID = rigID;
                    attachedProp.Prop = Props[i];
                    attachedProp.Slot = slot;

                    // Hand slots come from the rig, while ItemSlot and SyncBone belong to this
                    // manager and are shared by all rigs.
                    switch (slot)
                    {
                        case TargetSlot.LeftHand:
                            attachedProp.SlotTransform = entityRig.LeftHandSlot;
                            break;
                        case TargetSlot.RightHand:
                            attachedProp.SlotTransform = entityRig.RightHandSlot;
                            break;
                        case TargetSlot.ExtraHands:
                            attachedProp.SlotTransform = entityRig.ExtraHandsSlot;
                            break;
                        case TargetSlot.ItemSlot:
                            attachedProp.SlotTransform = ItemSlot;
                            break;
                        case TargetSlot.SyncBone:
                            attachedProp.SlotTransform = SyncBone;
                            break;
                    }
                    // The prop starts out visible only if its slot object is currently active.
                    attachedProp.Prop.UpdateVisibility(attachedProp.SlotTransform.gameObject.activeSelf, facingDirection);
                    activeProps.Add(attachedProp);
                }
            }
        }
    }

    /// <summary>
    /// Moves each attached prop to its slot transform, passing the facing direction through.
    /// </summary>
    public void UpdateAttachedProps(int facingDirection = 1)
    {
        for (int i = 0; i < activeProps.Count; i++)
        {
            activeProps[i].Prop.UpdateTransform(activeProps[i].SlotTransform, facingDirection);
        }
    }

    /// <summary>
    /// Hides the prop before clearing the reference passed by ref; a null prop is just left null.
    /// </summary>
    public void ClearPropSlot(ref EntityProp prop)
    {
        if (prop != null)
        {
            prop.UpdateVisibility(false);
        }
        prop = null;
    }

    /// <summary>
    /// Hides every tracked prop, then empties the list without checking rig or slot.
    /// </summary>
    public void ClearPropSlots()
    {
        for (int i = 0; i < activeProps.Count; i++)
        {
            var item = activeProps[i];
            ClearPropSlot(ref item.Prop);
        }
        activeProps.Clear();
    }
    /// <summary>
    /// Rigs are restored before custom objects. The rig step also reactivates its hand slots.
    /// </summary>
    public void RestoreObjectsDefaultVisibility(int facingDirection = 1)
    {
        for (int i = 0; i < Rigs.Length; i++)
        {
            Rigs[i].RestoreDefaultVisibility(facingDirection);
        }

        for (int i = 0; i < CustomObjects.Length; i++)
        {
            CustomObjects[i].RestoreDefaultVisibility(facingDirection);
        }
    }

    private bool TryGetRig(int rigID, out EntityRig entityRig)
    {
        // When two rigs share a hash, the dictionary keeps the first one in array order.
        if (RigsIndexDict == null)
        {
            RigsIndexDict = new Dictionary<int, EntityRig>();
            for (int i = 0; i < Rigs.Length; i++)
            {
                if (!RigsIndexDict.TryGetValue(Rigs[i].ID.Hash, out var rig))
                {
                    RigsIndexDict.Add(Rigs[i].ID.Hash, Rigs[i]);
                }
            }
        }

        if (RigsIndexDict.TryGetValue(rigID, out entityRig))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Linear scan that returns the first custom object whose hash matches.
    /// </summary>
    private bool TryGetObject(int objectID, out EntityObject entityObject)
    {
        entityObject = null;
        for (int i = 0; i < CustomObjects.Length; i++)
        {
            if (CustomObjects[i].ID.Hash == objectID)
            {
                entityObject = CustomObjects[i];
                return true;
            }
        }

        return false;
    }

    #region Grabbo 
    /// <summary>
    /// Attempts to get the specific Joint reference
    /// </summary>
    public bool TryGetJoint(int jointID, out EntityJoint joint)
    {
        // Linear scan that returns the first joint whose hash matches; joint is null when none
        // matches.
        joint = null;
        for (int i = 0; i < Joints.Length; i++)
        {
            if (jointID == Joints[i].ID.Hash)
            {
                joint = Joints[i];
                return true;
            }
        }

        return false;
    }

    #endregion

    #region Editor
    /// <summary>
    /// Runs from OnValidate so that the hashes of rigs and custom objects follow edits made in the
    /// inspector.
    /// </summary>
    private void RefreshObjectsHash()
    {
        for (int i = 0; i < Rigs.Length; i++)
        {
            Rigs[i].ID.GenerateHash();
        }

        for (int i = 0; i < CustomObjects.Length; i++)
        {
            CustomObjects[i].ID.GenerateHash();
        }
    }
    #endregion

}

[System.Serializable]
public class EntityJoint
{
    public HashString ID;
    public Transform JointTransform;
}

/// <summary>
/// One toggleable visual piece, with an optional mirrored object and renderer used when facing
/// direction is not 1, and a list of blend shape names hashed for lookup.
/// </summary>
[System.Serializable]
public class EntityObject
{
    public HashString ID;

    public GameObject ObjectReference;
    public GameObject MirrorObjectReference;

    /// <summary>
    /// Visibility applied by RestoreDefaultVisibility.
    /// </summary>
    public bool DefaultVisibility;

    public SkinnedMeshRenderer SkinnedMeshRendererReference;
    public SkinnedMeshRenderer SkinnedMeshRendererMirrorReference;

    public HashString[] Blendshapes = new HashString[0];
    /// <summary>
    /// Maps a blend shape hash to its index in Blendshapes. That index is used directly as the
    /// renderer's blend shape index, so the order of Blendshapes must match the mesh.
    /// </summary>
    public Dictionary<int, int> BlendShapesDict { get; set; }

    public EntityObject(string identifier, GameObject objectReference, GameObject mirrorObjectReference, bool defaultVisibility, SkinnedMeshRenderer skinnedMeshRendererReference, SkinnedMeshRenderer skinnedMeshRendererMirrorReference, HashString[] blendshapes)
    {
        ID = new HashString(identifier);
        ObjectReference = objectReference;
        MirrorObjectReference = mirrorObjectReference;
        DefaultVisibility = defaultVisibility;
        SkinnedMeshRendererReference = skinnedMeshRendererReference;
        SkinnedMeshRendererMirrorReference = skinnedMeshRendererMirrorReference;
        Blendshapes = blendshapes;
    }
    /// <summary>
    /// Leaves the mirror references unset, so visibility changes always apply to ObjectReference.
    /// </summary>
    public EntityObject(string identifier, GameObject objectReference, bool defaultVisibility)
    {
        ID = new HashString(identifier);
        ObjectReference = objectReference;
        DefaultVisibility = defaultVisibility;
    }

    /// <summary>
    /// The dictionary is built on first use; Blendshapes must hold distinct hashes, since
    /// Dictionary.Add throws on a repeated key. Hashes that are not listed are ignored.
    /// </summary>
    public void SetBlendShapeValue(int blendShapeHash, float value, int facingDirection = 1)
    {
        if (BlendShapesDict == null)
        {
            BlendShapesDict = new Dictionary<int, int>();
            for (int i = 0; i < Blendshapes.Length; i++)
            {
                BlendShapesDict.Add(Blendshapes[i].Hash, i);
            }
        }
        if (BlendShapesDict.TryGetValue(blendShapeHash, out var index))
        {
            // Facing 1 writes to the main renderer. Any other value writes to the mirror renderer
            // when a mirror object exists, and to the main renderer otherwise.
            if (facingDirection == 1)
            {
                SkinnedMeshRendererReference.SetBlendShapeWeight(index, value);
            }
            else
            {
                if (MirrorObjectReference != null)
                {
                    SkinnedMeshRendererMirrorReference.SetBlendShapeWeight(index, value);
                }
                else
                {
                    SkinnedMeshRendererReference.SetBlendShapeWeight(index, value);
                }
            }
        }
    }
    /// <summary>
    /// Facing 1 shows or hides the main object and hides an active mirror. Any other facing, with a
    /// mirror assigned, hides the main object and drives the mirror instead. Without a mirror, the
    /// main object is used for both directions.
    /// </summary>
    public void SetVisibility(bool newVisibility, int facingDirection = 1)
    {
        if (ObjectReference == null)
        {
            return;
        }

        //If is normal direction
        if (facingDirection == 1)
        {
            ObjectReference.SetActive(newVisibility);
            //If has mirror gameobject reference and is active
            if (MirrorObjectReference != null && MirrorObjectReference.activeSelf == true)
            {
                MirrorObjectReference.SetActive(false);
            }
        }
        //If has mirror gameobject
        else
        {
            if (MirrorObjectReference != null)
            {
                if (ObjectReference.activeSelf == true)
                {
                    ObjectReference.SetActive(false);
                }

                // The activeSelf check avoids redundant SetActive calls.
                if (MirrorObjectReference.activeSelf != newVisibility)
                {
                    MirrorObjectReference.SetActive(newVisibility);
                }
            }
            //If doesn't but has reference
            else
            {
                if (ObjectReference.activeSelf != newVisibility)
                {
                    ObjectReference.SetActive(newVisibility);
                }
            }
        }

    }
    /// <summary>
    /// Reapplies DefaultVisibility through the same mirror rules as SetVisibility.
    /// </summary>
    public void RestoreDefaultVisibility(int facingDirection)
    {
        SetVisibility(DefaultVisibility, facingDirection);
    }
}

/// <summary>
/// A rig groups toggleable objects under one root and exposes hand slot transforms for props. Its
/// lookups accept the slot and root IDs below alongside its own Objects.
/// </summary>
[System.Serializable]
public class EntityRig
{
    /// <summary>
    /// These names are hashed and registered as objects, so baked visibility data can toggle the
    /// hand slots and the rig root like any other object.
    /// </summary>
    public const string ExtraHandsSlotObjectID = "e_hands_slot";
    public const string LeftHandSlotObjectID = "l_hand_slot";
    public const string RightHandSlotObjectID = "r_hand_slot";
    public const string RigRootObjectID = "rigvis";
    public HashString ID;
    public GameObject RigRoot;
    public EntityObject[] Objects = new EntityObject[0];
    public ObjectIDRetarget[] ObjectsIDRetarget = new ObjectIDRetarget[0];
    public string[] ObjectsToIgnore = new string[0];
    public Dictionary<string, EntityObject> RigObjectsDict { get; set; }
    /// <summary>
    /// Built on the first lookup, which requires the slot transforms and RigRoot to be assigned by
    /// then.
    /// </summary>
    public Dictionary<int, EntityObject> RigObjectIndexDict { get; set; }

    public Transform ExtraHandsSlot;
    public Transform LeftHandSlot;

    public Transform RightHandSlot;

    public void SetObjectVisibility(int objectID, bool visibility, int facingDirection)
    {
        if (TryGetObject(objectID, out var entityObject))
        {
            entityObject.SetVisibility(visibility, facingDirection);
        }
    }

    public void SetBlendShapeValue(int objectID, int blendShapeHash, float blendShapeValue, int facingDirection)
    {
        if (TryGetObject(objectID, out var entityObject))
        {
            entityObject.SetBlendShapeValue(blendShapeHash, blendShapeValue, facingDirection);
        }
    }

    /// <summary>
    /// Reactivates all three hand slots, then restores each non-null object.
    /// </summary>
    public void RestoreDefaultVisibility(int facingDirection)
    {
        ExtraHandsSlot.gameObject.SetActive(true);
        LeftHandSlot.gameObject.SetActive(true);
        RightHandSlot.gameObject.SetActive(true);

        for (int i = 0; i < Objects.Length; i++)
        {
            if (Objects[i] != null)
                Objects[i].RestoreDefaultVisibility(facingDirection);
        }
    }

    /// <summary>
    /// Returns the target name of the first retarget entry whose original name matches, or the
    /// input unchanged when none matches.
    /// </summary>
    public string GetObjectRetargetID(string originalObjectID)
    {
        for (int i = 0; i < ObjectsIDRetarget.Length; i++)
        {
            if (ObjectsIDRetarget[i].OriginalObjectName == originalObjectID)
            {
                return ObjectsIDRetarget[i].TargetObjectName;
            }
        }
        return originalObjectID;
    }

    private bool TryGetObject(int objectID, out EntityObject entityObject)
    {

        if (RigObjectIndexDict == null)
        {
            RigObjectIndexDict = new Dictionary<int, EntityObject>();

            // The built-in slot and root entries are added before Objects, so an object whose hash
            // equals one of them is never reachable.
            RigObjectIndexDict.Add(HashString.StringToHash(ExtraHandsSlotObjectID), new EntityObject(ExtraHandsSlotObjectID, ExtraHandsSlot.gameObject, true));
            RigObjectIndexDict.Add(HashString.StringToHash(LeftHandSlotObjectID), new EntityObject(LeftHandSlotObjectID, LeftHandSlot.gameObject, true));
            RigObjectIndexDict.Add(HashString.StringToHash(RightHandSlotObjectID), new EntityObject(RightHandSlotObjectID, RightHandSlot.gameObject, true));

            RigObjectIndexDict.Add(HashString.StringToHash(RigRootObjectID), new EntityObject(RigRootObjectID, RigRoot.gameObject, true));

            for (int i = 0; i < Objects.Length; i++)
            {
                if (Objects[i].ObjectReference == null)
                {
                    Debug.LogError("IMPORTANT: There's an unassigned ObjectRef with ID: " + ID + " in the Rig: " + ID.Value);

                }
                // A duplicate hash keeps the earlier entry; an object without a reference is
                // logged but still registered.
                if (!RigObjectIndexDict.TryGetValue(Objects[i].ID.Hash, out var rig))
                {
                    RigObjectIndexDict.Add(Objects[i].ID.Hash, Objects[i]);
                }
            }
        }

        if (RigObjectIndexDict.TryGetValue(objectID, out entityObject))
        {
            return true;
        }

        return false;
    }
}
