/*
 * Adapts Unity-side GameEntity data into Quantum.Prototypes.GameEntity_Prototype. Convert maps the
 * four scene references (Entity, Owner, OriginalOwner and LastSpawned) through the converter. It
 * assigns every other field directly, including the 2D rotation and scale values, the 3D
 * transform, the tint indices and the two arrays. Only GameEntityData and FacingDirection are
 * editable in the Inspector; the rest are hidden but still serialized and converted.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  [Serializable]
  [PrototypeAttribute(typeof(GameEntity))]
  public unsafe class GameEntity_Prototype : PrototypeAdapter<Quantum.Prototypes.GameEntity_Prototype> {
    [HideInInspector]
    public GameEntityType_Prototype EntityType;
    [HideInInspector]
    public int ID;
    [HideInInspector]
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    public AssetRefGameEntityData GameEntityData;
    [HideInInspector]
    [LocalReferenceAttribute]
    public global::EntityPrototype Owner;
    /// <summary>
    /// ObjectsVisibility and SlotAttachments are assigned by reference in Convert, so the result
    /// shares these arrays with the adapter rather than receiving copies.
    /// </summary>
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public ObjectVisibilityData_Prototype[] ObjectsVisibility = Array.Empty<ObjectVisibilityData_Prototype>();
    [HideInInspector]
    [LocalReferenceAttribute]
    public global::EntityPrototype OriginalOwner;
    [HideInInspector]
    [LocalReferenceAttribute]
    public global::EntityPrototype LastSpawned;
    [HideInInspector]
    public QBoolean Visible;
    [HideInInspector]
    public int CostumeIndex;
    /// <summary>
    /// FacingDirection is a plain int copied unchanged, and Convert enforces no sign or range on
    /// it.
    /// </summary>
    public int FacingDirection;
    [HideInInspector]
    public FP SmoothRotationStart;
    [HideInInspector]
    public FP Rotation;
    [HideInInspector]
    public FP RootRotation;
    [HideInInspector]
    public FP Scale;
    [HideInInspector]
    public FPVector2 RotationPivot;
    [HideInInspector]
    [Quantum.Inspector.DynamicCollection()]
    public SlotAttachmentData_Prototype[] SlotAttachments = Array.Empty<SlotAttachmentData_Prototype>();
    /// <summary>
    /// UseTransform3D, Position3D and Rotation3D are copied alongside the 2D Rotation, RootRotation
    /// and RotationPivot fields, and Convert does not reconcile the two sets.
    /// </summary>
    [HideInInspector]
    public QBoolean UseTransform3D;
    [HideInInspector]
    public FPVector3 Position3D;
    [HideInInspector]
    [Quantum.Inspector.Degrees()]
    public FPVector3 Rotation3D;
    /// <summary>
    /// The four tint fields are ints copied unchanged, and Convert does not check them against any
    /// table.
    /// </summary>
    [HideInInspector]
    public int ActiveEntityTint;
    [HideInInspector]
    public int ActiveGameplayTint;
    [HideInInspector]
    public int ActiveStatusTint;
    [HideInInspector]
    public int ActiveOverallTint;
    public sealed override Quantum.Prototypes.GameEntity_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.GameEntity_Prototype result = new Quantum.Prototypes.GameEntity_Prototype();
      result.EntityType = this.EntityType;
      result.ID = this.ID;
      converter.Convert(Entity, out result.Entity);
      result.GameEntityData = this.GameEntityData;
      // Each reference field is resolved with its own converter call. The fields are independent,
      // so Owner and OriginalOwner may name different scene objects.
      converter.Convert(Owner, out result.Owner);
      converter.Convert(OriginalOwner, out result.OriginalOwner);
      converter.Convert(LastSpawned, out result.LastSpawned);
      result.Visible = this.Visible;
      result.CostumeIndex = this.CostumeIndex;
      result.FacingDirection = this.FacingDirection;
      result.SmoothRotationStart = this.SmoothRotationStart;
      result.Rotation = this.Rotation;
      result.RootRotation = this.RootRotation;
      result.Scale = this.Scale;
      result.RotationPivot = this.RotationPivot;
      result.ObjectsVisibility = this.ObjectsVisibility;
      result.SlotAttachments = this.SlotAttachments;
      result.UseTransform3D = this.UseTransform3D;
      result.Position3D = this.Position3D;
      result.Rotation3D = this.Rotation3D;
      result.ActiveEntityTint = this.ActiveEntityTint;
      result.ActiveGameplayTint = this.ActiveGameplayTint;
      result.ActiveStatusTint = this.ActiveStatusTint;
      result.ActiveOverallTint = this.ActiveOverallTint;

      return result; }
  }
}
