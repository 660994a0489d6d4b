using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Shockwave))]
  public unsafe class Shockwave_Prototype : ComponentPrototype<Shockwave>
  {
    public MapEntityId Entity;
    public FPVector2 InitialPosition;
    public FPVector2 TargetPosition;
    public FP Power;

    public override void Materialize(FrameBase frame, ref Shockwave result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.InitialPosition = InitialPosition;
      result.TargetPosition = TargetPosition;
      result.Power = Power;
    }
  }
}
