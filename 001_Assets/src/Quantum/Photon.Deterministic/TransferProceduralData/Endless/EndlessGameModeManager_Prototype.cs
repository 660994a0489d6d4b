/*
 * Adapts Unity-side EndlessGameModeManager data into
 * Quantum.Prototypes.EndlessGameModeManager_Prototype. It copies DistanceRunned,
 * SpawnedPlataforms, RandomPlataformIndex and HasDialogue and maps every entry of Plataforms to a
 * MapEntityId.
 */
using Photon.Deterministic;
using Quantum;
using System;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity {
  
  [Serializable]
  [PrototypeAttribute(typeof(EndlessGameModeManager))]
  public unsafe class EndlessGameModeManager_Prototype : PrototypeAdapter<Quantum.Prototypes.EndlessGameModeManager_Prototype> {
    public FP DistanceRunned;
    public FP SpawnedPlataforms;
    [HideInInspector]
    public FP RandomPlataformIndex;
    [Quantum.Inspector.DynamicCollection()]
    [LocalReferenceAttribute]
    public global::EntityPrototype[] Plataforms = Array.Empty<global::EntityPrototype>();
    public QBoolean HasDialogue;
    /// <summary>
    /// Built with an object initializer. Array.ConvertAll keeps the order of Plataforms, so an
    /// index into Plataforms also points at the matching id in the result, and an empty array stays
    /// empty.
    /// </summary>
    public sealed override Quantum.Prototypes.EndlessGameModeManager_Prototype Convert(EntityPrototypeConverter converter) { return new Quantum.Prototypes.EndlessGameModeManager_Prototype {
      DistanceRunned = this.DistanceRunned,
      SpawnedPlataforms = this.SpawnedPlataforms,
      RandomPlataformIndex = this.RandomPlataformIndex,
      Plataforms = Array.ConvertAll(this.Plataforms, x => { converter.Convert(x, out MapEntityId __tmp); return __tmp; }),
      HasDialogue = this.HasDialogue,
    }; }
  }
}
