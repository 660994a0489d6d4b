using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.LayoutManager))]
  [System.Serializable]
  public unsafe class LayoutManager_Prototype : PrototypeAdapter<Quantum.Prototypes.LayoutManager_Prototype>
  {
    /// <summary>
    /// Converts the stage entity list by calling each element's own Convert with the same
    /// converter, so every element's entity reference resolves through one mapping; element order
    /// and count are kept.
    /// </summary>
    public sealed override Quantum.Prototypes.LayoutManager_Prototype Convert(EntityPrototypeConverter converter) =>
      new () { StageEntities = System.Array.ConvertAll(StageEntities, x => x.Convert(converter)) };

    [Inspector.DynamicCollection]
    public StageEntity_Prototype[] StageEntities = System.Array.Empty<StageEntity_Prototype>();
  }
}
