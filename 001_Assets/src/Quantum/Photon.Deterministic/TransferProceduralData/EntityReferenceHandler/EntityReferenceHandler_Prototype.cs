/*
 * Adapts a list of entity references, each with an output ID, into
 * Quantum.Prototypes.EntityReferencesHandler_Prototype. The handler's Convert calls Convert on
 * each GameEntityReference_Prototype with the same converter. Each of those maps its Entity to a
 * simulation reference and copies its OutputVariableID string.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(EntityReferencesHandler))]
  public unsafe class EntityReferencesHandler_Prototype : PrototypeAdapter<Quantum.Prototypes.EntityReferencesHandler_Prototype> {
    [Quantum.Inspector.DynamicCollection()]
    public GameEntityReference_Prototype[] Entities = Array.Empty<GameEntityReference_Prototype>();
    /// <summary>
    /// Array.ConvertAll keeps order and length. A null element would throw a NullReferenceException
    /// in the lambda, because x.Convert is called on it.
    /// </summary>
    public sealed override Quantum.Prototypes.EntityReferencesHandler_Prototype Convert(EntityPrototypeConverter converter) { return new Quantum.Prototypes.EntityReferencesHandler_Prototype {
      Entities = Array.ConvertAll(this.Entities, x => { return x.Convert(converter); }),
    }; }
  }
  
  [Serializable]
  [PrototypeAttribute(typeof(GameEntityReference))]
  public unsafe class GameEntityReference_Prototype : PrototypeAdapter<Quantum.Prototypes.GameEntityReference_Prototype> {
    [LocalReferenceAttribute]
    public global::EntityPrototype Entity;
    public QString64 OutputVariableID;
    public sealed override Quantum.Prototypes.GameEntityReference_Prototype Convert(EntityPrototypeConverter converter) {
      Quantum.Prototypes.GameEntityReference_Prototype result = new Quantum.Prototypes.GameEntityReference_Prototype();
      converter.Convert(Entity, out result.Entity);
      result.OutputVariableID = this.OutputVariableID;

      return result; }
  }
}
