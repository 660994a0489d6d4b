using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RuntimePhysics))]
  public unsafe class RuntimePhysics_Prototype : IStructPrototype<RuntimePhysics>
  {
    public FP FallSpeed;

    public void Materialize(FrameBase frame, ref RuntimePhysics result, in PrototypeMaterializationContext context)
    {
      result.FallSpeed = FallSpeed;
    }
  }
}
