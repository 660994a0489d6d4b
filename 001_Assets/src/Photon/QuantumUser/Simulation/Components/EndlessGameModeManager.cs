using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EndlessGameModeManager : IComponent
  {
    public FP DistanceRunned;
    public FP SpawnedPlataforms;
    public FP RandomPlataformIndex;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<EntityRef> Plataforms;
    public QBoolean HasDialogue;
  }
}
