using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(PhysicsModifierInfo))]
  public unsafe class PhysicsModifierInfo_Prototype
  {

    public void Materialize(FrameBase frame, ref PhysicsModifierInfo result, in PrototypeMaterializationContext context)
    {
    }
  }
}
