using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Rocket))]
  public unsafe class Rocket_Prototype : ComponentPrototype<Rocket>
  {
    public MapEntityId Entity;
    public MapEntityId Target;
    public FP ReCheckTargetFrames;
    public FP InterpolationSpeed;

    public override void Materialize(FrameBase frame, ref Rocket result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      PrototypeValidator.FindMapEntity(Target, in context, out result.Target);
      result.ReCheckTargetFrames = ReCheckTargetFrames;
      result.InterpolationSpeed = InterpolationSpeed;
    }
  }
}
