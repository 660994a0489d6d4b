using System;

namespace Quantum.Prototypes.Unity
{
  [Serializable]
  [Prototype(typeof(Quantum.Checkpoint))]
  public unsafe class Checkpoint_Prototype : PrototypeAdapter<Quantum.Prototypes.Checkpoint_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;

    public sealed override Quantum.Prototypes.Checkpoint_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.Checkpoint_Prototype result = new Quantum.Prototypes.Checkpoint_Prototype();
      converter.Convert(Entity, out result.Entity);
      return result;
    }
  }
}
