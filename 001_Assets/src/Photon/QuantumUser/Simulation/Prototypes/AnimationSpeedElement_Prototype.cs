using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(AnimationSpeedElement))]
  public unsafe class AnimationSpeedElement_Prototype : IStructPrototype<AnimationSpeedElement>
  {

    public void Materialize(FrameBase frame, ref AnimationSpeedElement result, in PrototypeMaterializationContext context)
    {
    }
  }
}
