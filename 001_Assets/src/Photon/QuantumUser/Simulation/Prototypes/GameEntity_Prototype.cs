using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GameEntity))]
  public unsafe class GameEntity_Prototype : ComponentPrototype<GameEntity>
  {
    [HideInInspector]
    public GameEntityType_Prototype EntityType;
    [HideInInspector]
    public int ID;
    [HideInInspector]
    public MapEntityId Entity;
    public AssetRefGameEntityData GameEntityData;
    [HideInInspector]
    public MapEntityId Owner;
    [HideInInspector]
    [DynamicCollection]
    public ObjectVisibilityData_Prototype[] ObjectsVisibility = Array.Empty<ObjectVisibilityData_Prototype>();
    [HideInInspector]
    public MapEntityId OriginalOwner;
    [HideInInspector]
    public MapEntityId LastSpawned;
    [HideInInspector]
    public QBoolean Visible;
    [HideInInspector]
    public int CostumeIndex;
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
    [DynamicCollection]
    public SlotAttachmentData_Prototype[] SlotAttachments = Array.Empty<SlotAttachmentData_Prototype>();
    [HideInInspector]
    public QBoolean UseTransform3D;
    [HideInInspector]
    public FPVector3 Position3D;
    [HideInInspector]
    [Degrees]
    public FPVector3 Rotation3D;
    [HideInInspector]
    public int ActiveEntityTint;
    [HideInInspector]
    public int ActiveGameplayTint;
    [HideInInspector]
    public int ActiveStatusTint;
    [HideInInspector]
    public int ActiveOverallTint;

    public override void Materialize(FrameBase frame, ref GameEntity result, in PrototypeMaterializationContext context)
    {
      result.EntityType = EntityType;
      result.ID = ID;
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.GameEntityData = GameEntityData;
      PrototypeValidator.FindMapEntity(Owner, in context, out result.Owner);
      result.ObjectsVisibility = PrototypeLists.Materialize(frame, ObjectsVisibility, in context);
      PrototypeValidator.FindMapEntity(OriginalOwner, in context, out result.OriginalOwner);
      PrototypeValidator.FindMapEntity(LastSpawned, in context, out result.LastSpawned);
      result.Visible = Visible;
      result.CostumeIndex = CostumeIndex;
      result.FacingDirection = FacingDirection;
      result.SmoothRotationStart = SmoothRotationStart;
      result.Rotation = Rotation;
      result.RootRotation = RootRotation;
      result.Scale = Scale;
      result.RotationPivot = RotationPivot;
      result.SlotAttachments = PrototypeLists.Materialize(frame, SlotAttachments, in context);
      result.UseTransform3D = UseTransform3D;
      result.Position3D = Position3D;
      result.Rotation3D = Rotation3D;
      result.ActiveEntityTint = ActiveEntityTint;
      result.ActiveGameplayTint = ActiveGameplayTint;
      result.ActiveStatusTint = ActiveStatusTint;
      result.ActiveOverallTint = ActiveOverallTint;
    }
  }
}
