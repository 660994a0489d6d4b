using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(MechanicTutorialGoalTrigger))]
  public unsafe class MechanicTutorialGoalTrigger_Prototype : ComponentPrototype<MechanicTutorialGoalTrigger>
  {

    public override void Materialize(FrameBase frame, ref MechanicTutorialGoalTrigger result, in PrototypeMaterializationContext context)
    {
    }
  }
}
