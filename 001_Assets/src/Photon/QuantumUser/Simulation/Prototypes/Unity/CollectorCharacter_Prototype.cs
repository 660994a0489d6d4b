using System;

namespace Quantum.Prototypes.Unity
{
  [Serializable]
  [Prototype(typeof(Quantum.CollectorCharacter))]
  public unsafe class CollectorCharacter_Prototype : PrototypeAdapter<Quantum.Prototypes.CollectorCharacter_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;

    public sealed override Quantum.Prototypes.CollectorCharacter_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.CollectorCharacter_Prototype result = new Quantum.Prototypes.CollectorCharacter_Prototype();
      converter.Convert(Entity, out result.Entity);
      return result;
    }
  }
}
