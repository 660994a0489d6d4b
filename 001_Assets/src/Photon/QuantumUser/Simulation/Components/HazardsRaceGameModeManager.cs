using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct HazardsRaceGameModeManager : IComponent
  {
    public FP CurrentHazardsTimer;
    public FP HazardsWarningTimer;
    public FP ItemSpawnCooldown;
    public FP AmountOfHazardsToSpawn;
    public HazardSpawnDirection SpawnDirection;
    public QBoolean HazardsWarningActive;
    public QBoolean SpawnDirectionSet;
    public FP RandomHazardIndex;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<EntityRef> HazardSpawnAreaList;
  }
}
