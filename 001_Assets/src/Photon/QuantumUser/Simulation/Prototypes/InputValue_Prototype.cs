using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(InputValue))]
  public unsafe class InputValue_Prototype : IStructPrototype<InputValue>
  {

    public void Materialize(FrameBase frame, ref InputValue result, in PrototypeMaterializationContext context)
    {
    }
  }
}
