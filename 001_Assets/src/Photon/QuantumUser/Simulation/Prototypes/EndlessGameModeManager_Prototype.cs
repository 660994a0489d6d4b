using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EndlessGameModeManager))]
  public unsafe class EndlessGameModeManager_Prototype : ComponentPrototype<EndlessGameModeManager>
  {
    public FP DistanceRunned;
    public FP SpawnedPlataforms;
    [HideInInspector]
    public FP RandomPlataformIndex;
    [DynamicCollection]
    public MapEntityId[] Plataforms = Array.Empty<MapEntityId>();
    public QBoolean HasDialogue;

    public override void Materialize(FrameBase frame, ref EndlessGameModeManager result, in PrototypeMaterializationContext context)
    {
      result.DistanceRunned = DistanceRunned;
      result.SpawnedPlataforms = SpawnedPlataforms;
      result.RandomPlataformIndex = RandomPlataformIndex;
      result.Plataforms = PrototypeLists.Materialize(frame, Plataforms, in context);
      result.HasDialogue = HasDialogue;
    }
  }
}
