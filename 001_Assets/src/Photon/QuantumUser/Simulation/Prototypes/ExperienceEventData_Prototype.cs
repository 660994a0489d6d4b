using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ExperienceEventData))]
  public unsafe class ExperienceEventData_Prototype : IStructPrototype<ExperienceEventData>
  {
    public QString64 ID;
    public int Count;

    public void Materialize(FrameBase frame, ref ExperienceEventData result, in PrototypeMaterializationContext context)
    {
      result.ID = ID;
      result.Count = Count;
    }
  }
}
