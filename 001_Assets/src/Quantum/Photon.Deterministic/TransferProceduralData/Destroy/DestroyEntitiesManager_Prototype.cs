/*
 * Adapts the Unity-side list of entities to destroy into
 * Quantum.Prototypes.DestroyEntitiesManager_Prototype by mapping each EntityPrototype to a
 * MapEntityId.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(DestroyEntitiesManager))]
  public unsafe class DestroyEntitiesManager_Prototype : PrototypeAdapter<Quantum.Prototypes.DestroyEntitiesManager_Prototype> {
    [Quantum.Inspector.DynamicCollection()]
    [LocalReferenceAttribute]
    public global::EntityPrototype[] EntitiesToDestroy = Array.Empty<global::EntityPrototype>();
    /// <summary>
    /// Array.ConvertAll builds a new array of the same length and order, so an empty list yields an
    /// empty array. The lambda declares a local out variable because Convert reports each id
    /// through an out parameter.
    /// </summary>
    public sealed override Quantum.Prototypes.DestroyEntitiesManager_Prototype Convert(EntityPrototypeConverter converter) { return new Quantum.Prototypes.DestroyEntitiesManager_Prototype {
      EntitiesToDestroy = Array.ConvertAll(this.EntitiesToDestroy, x => { converter.Convert(x, out MapEntityId __tmp); return __tmp; }),
    }; }
  }
}
