using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SuperBoostVolume))]
  public unsafe class SuperBoostVolume_Prototype : ComponentPrototype<SuperBoostVolume>
  {
    public MapEntityId Entity;
    public SuperBoostDirection_Prototype Direction;

    public override void Materialize(FrameBase frame, ref SuperBoostVolume result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Direction = Direction;
    }
  }
}
