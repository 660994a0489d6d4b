using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RocketLauncher))]
  public unsafe class RocketLauncher_Prototype : ComponentPrototype<RocketLauncher>
  {
    public MapEntityId Target;
    public FP ShootCooldownFrames;

    public override void Materialize(FrameBase frame, ref RocketLauncher result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Target, in context, out result.Target);
      result.ShootCooldownFrames = ShootCooldownFrames;
    }
  }
}
