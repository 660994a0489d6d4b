using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(PhysicsModifierInfo))]
  public unsafe class PhysicsModifierInfo_Prototype : IStructPrototype<PhysicsModifierInfo>
  {

    public void Materialize(FrameBase frame, ref PhysicsModifierInfo result, in PrototypeMaterializationContext context)
    {
    }
  }
}
