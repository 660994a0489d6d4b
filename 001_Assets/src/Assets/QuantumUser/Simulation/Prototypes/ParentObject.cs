/*
 * Builds the parent prototype from a parent entity reference and a list of child entries. The
 * parent goes through the converter and each child through its own Convert.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.ParentObject))]
  [System.Serializable]
  public unsafe class ParentObject_Prototype : PrototypeAdapter<Quantum.Prototypes.ParentObject_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype ParentEntity;

    public sealed override Quantum.Prototypes.ParentObject_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.ParentObject_Prototype result = new Quantum.Prototypes.ParentObject_Prototype();

      converter.Convert(ParentEntity, out result.ParentEntity);
      result.ChildEntities = System.Array.ConvertAll(ChildEntities, x => x.Convert(converter));

      return result;
    }

    /// <summary>
    /// Defaults to an empty array so Convert yields an empty child list rather than throwing on
    /// null.
    /// </summary>
    [Inspector.DynamicCollection]
    public ChildEntity_Prototype[] ChildEntities = System.Array.Empty<ChildEntity_Prototype>();
  }
}
