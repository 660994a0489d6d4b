using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EndlessGameModeManager : IComponent
  {
    public FP DistanceRunned;
    public FP SpawnedPlataforms;
    public FP RandomPlataformIndex;
    public QListPtr<EntityRef> Plataforms;
    public QBoolean HasDialogue;
  }
}
