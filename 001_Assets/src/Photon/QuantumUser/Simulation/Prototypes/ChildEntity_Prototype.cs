using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ChildEntity))]
  public unsafe class ChildEntity_Prototype : IStructPrototype<ChildEntity>
  {
    public MapEntityId Entity;
    [HideInInspector]
    public FPVector2 InitialPosition;

    public void Materialize(FrameBase frame, ref ChildEntity result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.InitialPosition = InitialPosition;
    }
  }
}
