using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ButtonTimersContainer))]
  public unsafe class ButtonTimersContainer_Prototype
  {

    public void Materialize(FrameBase frame, ref ButtonTimersContainer result, in PrototypeMaterializationContext context)
    {
    }
  }
}
