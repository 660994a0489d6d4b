using System;

namespace Quantum.Prototypes.Unity
{
  [Serializable]
  [Prototype(typeof(Quantum.AIVolume))]
  public unsafe class AIVolume_Prototype : PrototypeAdapter<Quantum.Prototypes.AIVolume_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;

    public sealed override Quantum.Prototypes.AIVolume_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.AIVolume_Prototype result = new Quantum.Prototypes.AIVolume_Prototype();
      converter.Convert(Entity, out result.Entity);
      return result;
    }
  }
}
