using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(HazardsRaceGameModeManager))]
  public unsafe class HazardsRaceGameModeManager_Prototype : ComponentPrototype<HazardsRaceGameModeManager>
  {
    public FP CurrentHazardsTimer;
    public FP HazardsWarningTimer;
    public FP ItemSpawnCooldown;
    public FP AmountOfHazardsToSpawn;
    public HazardSpawnDirection_Prototype SpawnDirection;
    public QBoolean HazardsWarningActive;
    public QBoolean SpawnDirectionSet;
    [HideInInspector]
    public FP RandomHazardIndex;
    [DynamicCollection]
    public MapEntityId[] HazardSpawnAreaList = Array.Empty<MapEntityId>();

    public override void Materialize(FrameBase frame, ref HazardsRaceGameModeManager result, in PrototypeMaterializationContext context)
    {
      result.CurrentHazardsTimer = CurrentHazardsTimer;
      result.HazardsWarningTimer = HazardsWarningTimer;
      result.ItemSpawnCooldown = ItemSpawnCooldown;
      result.AmountOfHazardsToSpawn = AmountOfHazardsToSpawn;
      result.SpawnDirection = SpawnDirection;
      result.HazardsWarningActive = HazardsWarningActive;
      result.SpawnDirectionSet = SpawnDirectionSet;
      result.RandomHazardIndex = RandomHazardIndex;
      result.HazardSpawnAreaList = PrototypeLists.Materialize(frame, HazardSpawnAreaList, in context);
    }
  }
}
