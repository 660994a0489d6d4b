using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct VelocityModifier : IComponent
  {
    public EntityRef Entity;
    public QBoolean Active;
    public VelocityType Type;
    public VelocityOperation OperationType;
    public FP XVelocityModifier;
    public FP YVelocityModifier;
    public FP MaxYClamp;
    public VelocityModifierCondition ApplyXVelocityCondition;
    public VelocityModifierCondition ApplyYVelocityCondition;
    public QBoolean ResetMovesetLimiter;
    public QBoolean ChangeState;
    public QListPtr<TargetStatePerEntity> TargetStatePerEntity;
  }
}
