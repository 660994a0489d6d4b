using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ActionData))]
  public unsafe class ActionData_Prototype : IStructPrototype<ActionData>
  {

    public void Materialize(FrameBase frame, ref ActionData result, in PrototypeMaterializationContext context)
    {
    }
  }
}
