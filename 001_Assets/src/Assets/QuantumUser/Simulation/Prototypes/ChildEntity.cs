/*
 * Editor-side form of a child entry. Convert maps its scene entity reference to a map entity id
 * through the converter and copies the initial position unchanged.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.ChildEntity))]
  [System.Serializable]
  public unsafe class ChildEntity_Prototype : PrototypeAdapter<Quantum.Prototypes.ChildEntity_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;
    [Inspector.HideInInspector]
    public FPVector2 InitialPosition;

    public sealed override Quantum.Prototypes.ChildEntity_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.ChildEntity_Prototype result = new Quantum.Prototypes.ChildEntity_Prototype();

      converter.Convert(Entity, out result.Entity);
      result.InitialPosition = InitialPosition;

      return result;
    }
  }
}
