using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(VelocityModifier))]
  public unsafe class VelocityModifier_Prototype : ComponentPrototype<VelocityModifier>
  {
    public MapEntityId Entity;
    public QBoolean Active;
    public VelocityType_Prototype Type;
    public VelocityOperation_Prototype OperationType;
    public FP XVelocityModifier;
    public FP YVelocityModifier;
    public FP MaxYClamp;
    public VelocityModifierCondition_Prototype ApplyXVelocityCondition;
    public VelocityModifierCondition_Prototype ApplyYVelocityCondition;
    public QBoolean ResetMovesetLimiter;
    public QBoolean ChangeState;
    [DynamicCollection]
    public TargetStatePerEntity_Prototype[] TargetStatePerEntity = Array.Empty<TargetStatePerEntity_Prototype>();

    public override void Materialize(FrameBase frame, ref VelocityModifier result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Active = Active;
      result.Type = Type;
      result.OperationType = OperationType;
      result.XVelocityModifier = XVelocityModifier;
      result.YVelocityModifier = YVelocityModifier;
      result.MaxYClamp = MaxYClamp;
      result.ApplyXVelocityCondition = ApplyXVelocityCondition;
      result.ApplyYVelocityCondition = ApplyYVelocityCondition;
      result.ResetMovesetLimiter = ResetMovesetLimiter;
      result.ChangeState = ChangeState;
      result.TargetStatePerEntity = PrototypeLists.Materialize(frame, TargetStatePerEntity, in context);
    }
  }
}
