using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Jump))]
  public unsafe class Jump_Prototype : ComponentPrototype<Jump>
  {
    public MapEntityId Entity;
    public AssetRefJumpSettingsData JumpData;
    [HideInInspector]
    public int JumpAnticipationFrames;
    [HideInInspector]
    public QBoolean DoShortJump;
    [HideInInspector]
    public JumpType_Prototype ActiveJump;
    [HideInInspector]
    public FP JumpImpulseFrames;
    [HideInInspector]
    public FPVector2 JumpImpulseVelocity;
    [HideInInspector]
    public FPVector2 ReferenceLeftStick;
    [HideInInspector]
    public QBoolean OnWallSlide;
    [HideInInspector]
    public QBoolean TouchingFrontWall;
    [HideInInspector]
    public QBoolean TouchingBackWall;

    public override void Materialize(FrameBase frame, ref Jump result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.JumpData = JumpData;
      result.JumpAnticipationFrames = JumpAnticipationFrames;
      result.DoShortJump = DoShortJump;
      result.ActiveJump = ActiveJump;
      result.JumpImpulseFrames = JumpImpulseFrames;
      result.JumpImpulseVelocity = JumpImpulseVelocity;
      result.ReferenceLeftStick = ReferenceLeftStick;
      result.OnWallSlide = OnWallSlide;
      result.TouchingFrontWall = TouchingFrontWall;
      result.TouchingBackWall = TouchingBackWall;
    }
  }
}
