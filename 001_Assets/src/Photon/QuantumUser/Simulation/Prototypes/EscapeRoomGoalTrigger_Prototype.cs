using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EscapeRoomGoalTrigger))]
  public unsafe class EscapeRoomGoalTrigger_Prototype : ComponentPrototype<EscapeRoomGoalTrigger>
  {

    public override void Materialize(FrameBase frame, ref EscapeRoomGoalTrigger result, in PrototypeMaterializationContext context)
    {
    }
  }
}
