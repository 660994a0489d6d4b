using System;
using Photon.Deterministic;
using Quantum.Collections;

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
    public QListPtr<EntityRef> HazardSpawnAreaList;
  }
}
