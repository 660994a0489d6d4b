using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ButtonTimersContainer))]
  public unsafe class ButtonTimersContainer_Prototype : IStructPrototype<ButtonTimersContainer>
  {

    public void Materialize(FrameBase frame, ref ButtonTimersContainer result, in PrototypeMaterializationContext context)
    {
    }
  }
}
