using System;
using Photon.Deterministic;
using Quantum.Collections;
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
      if (Plataforms != null && Plataforms.Length > 0)
      {
        QList<EntityRef> list = frame.AllocateList<EntityRef>(Plataforms.Length);
        for (int i = 0; i < Plataforms.Length; i++)
        {
          PrototypeValidator.FindMapEntity(Plataforms[i], in context, out EntityRef item);
          list.Add(item);
        }
        result.Plataforms = list;
      }
      result.HasDialogue = HasDialogue;
    }
  }
}
