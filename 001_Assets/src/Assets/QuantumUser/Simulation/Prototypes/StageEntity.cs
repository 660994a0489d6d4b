/*
 * Pairs a scene entity reference with a string Id. Convert maps the reference through the
 * converter and copies the Id.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.StageEntity))]
  [System.Serializable]
  public unsafe class StageEntity_Prototype : PrototypeAdapter<Quantum.Prototypes.StageEntity_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;
    /// <summary>
    /// Limits Id to 126 bytes in the Unicode (UTF-16) encoding, which is 63 two-byte characters.
    /// </summary>
    [Inspector.MaxStringByteCount(126, "Unicode")]
    public string Id;

    public sealed override Quantum.Prototypes.StageEntity_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.StageEntity_Prototype result = new Quantum.Prototypes.StageEntity_Prototype();

      converter.Convert(Entity, out result.Entity);
      result.Id = Id;

      return result;
    }
  }
}
