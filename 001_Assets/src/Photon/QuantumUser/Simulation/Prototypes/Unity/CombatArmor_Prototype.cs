using System;

namespace Quantum.Prototypes.Unity
{
  [Serializable]
  [Prototype(typeof(Quantum.CombatArmor))]
  public unsafe class CombatArmor_Prototype : PrototypeAdapter<Quantum.Prototypes.CombatArmor_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;

    public sealed override Quantum.Prototypes.CombatArmor_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.CombatArmor_Prototype result = new Quantum.Prototypes.CombatArmor_Prototype();
      converter.Convert(Entity, out result.Entity);
      return result;
    }
  }
}
