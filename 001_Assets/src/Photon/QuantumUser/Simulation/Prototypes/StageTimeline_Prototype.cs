using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StageTimeline))]
  public unsafe class StageTimeline_Prototype : ComponentPrototype<StageTimeline>
  {

    public override void Materialize(FrameBase frame, ref StageTimeline result, in PrototypeMaterializationContext context)
    {
    }
  }
}
