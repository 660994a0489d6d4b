using System;

namespace Quantum.Prototypes.Unity
{
  [Serializable]
  [Prototype(typeof(Quantum.BlastzoneTrigger))]
  public unsafe class BlastzoneTrigger_Prototype : PrototypeAdapter<Quantum.Prototypes.BlastzoneTrigger_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;

    public sealed override Quantum.Prototypes.BlastzoneTrigger_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.BlastzoneTrigger_Prototype result = new Quantum.Prototypes.BlastzoneTrigger_Prototype();
      converter.Convert(Entity, out result.Entity);
      return result;
    }
  }
}
