using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(VisualShake))]
  public unsafe class VisualShake_Prototype : ComponentPrototype<VisualShake>
  {
    public MapEntityId Entity;
    public FP ShakeFrames;
    public FP ShakePower;
    public QBoolean ShakeHorizontally;
    public QBoolean ShakeVertically;

    public override void Materialize(FrameBase frame, ref VisualShake result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.ShakeFrames = ShakeFrames;
      result.ShakePower = ShakePower;
      result.ShakeHorizontally = ShakeHorizontally;
      result.ShakeVertically = ShakeVertically;
    }
  }
}
