using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct GameEntity : IComponent
  {
    public GameEntityType EntityType;
    public int ID;
    public EntityRef Entity;
    public AssetRefGameEntityData GameEntityData;
    public EntityRef Owner;
    public QListPtr<ObjectVisibilityData> ObjectsVisibility;
    public EntityRef OriginalOwner;
    public EntityRef LastSpawned;
    public QBoolean Visible;
    public int CostumeIndex;
    public int FacingDirection;
    public FP SmoothRotationStart;
    public FP Rotation;
    public FP RootRotation;
    public FP Scale;
    public FPVector2 RotationPivot;
    public QListPtr<SlotAttachmentData> SlotAttachments;
    public QBoolean UseTransform3D;
    public FPVector3 Position3D;
    public FPVector3 Rotation3D;
    public int ActiveEntityTint;
    public int ActiveGameplayTint;
    public int ActiveStatusTint;
    public int ActiveOverallTint;

    /// <summary>Shows the entity and lets it act again.</summary>
    public void Enable(FrameBase frame)
    {
      SetEnabled(frame, true);
    }

    /// <summary>Hides the entity and stops its state machine and body.</summary>
    public void Disable(FrameBase frame)
    {
      SetEnabled(frame, false);
    }

    private void SetEnabled(FrameBase frame, bool enabled)
    {
      Visible = enabled;
      if (frame.Unsafe.TryGetPointer(Entity, out StateMachine* stateMachine))
      {
        stateMachine->Active = enabled;
      }
      if (frame.Unsafe.TryGetPointer(Entity, out PhysicsBody* physicsBody))
      {
        physicsBody->Active = enabled;
      }
    }
  }
}
