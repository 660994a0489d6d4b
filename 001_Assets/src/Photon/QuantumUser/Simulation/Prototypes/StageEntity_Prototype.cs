using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StageEntity))]
  public unsafe class StageEntity_Prototype : IStructPrototype<StageEntity>
  {
    public MapEntityId Entity;
    [MaxStringByteCount(126, "Unicode")]
    public string Id;

    public void Materialize(FrameBase frame, ref StageEntity result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Id = Id;
    }
  }
}
