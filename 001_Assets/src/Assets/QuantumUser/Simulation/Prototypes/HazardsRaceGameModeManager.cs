/*
 * Converts editor settings for the hazards race manager into its simulation prototype in one
 * object initializer. Timers, counts and flags are copied directly, while each hazard spawn area
 * reference is mapped to a MapEntityId by the converter.
 */
using Photon.Deterministic;

namespace Quantum.Prototypes.Unity
{
  [Prototype(typeof(Quantum.HazardsRaceGameModeManager))]
  [System.Serializable]
  public unsafe class HazardsRaceGameModeManager_Prototype : PrototypeAdapter<Quantum.Prototypes.HazardsRaceGameModeManager_Prototype>
  {
    public FP CurrentHazardsTimer;
    public FP HazardsWarningTimer;
    public FP ItemSpawnCooldown;
    public FP AmountOfHazardsToSpawn;
    public HazardSpawnDirection_Prototype SpawnDirection;
    public QBoolean HazardsWarningActive;
    public QBoolean SpawnDirectionSet;
    [Inspector.HideInInspector]
    public FP RandomHazardIndex;

    public sealed override Quantum.Prototypes.HazardsRaceGameModeManager_Prototype Convert(EntityPrototypeConverter converter) =>
      new () { CurrentHazardsTimer = CurrentHazardsTimer, HazardsWarningTimer = HazardsWarningTimer, ItemSpawnCooldown = ItemSpawnCooldown, AmountOfHazardsToSpawn = AmountOfHazardsToSpawn, SpawnDirection = SpawnDirection, HazardsWarningActive = HazardsWarningActive, SpawnDirectionSet = SpawnDirectionSet, RandomHazardIndex = RandomHazardIndex, HazardSpawnAreaList = System.Array.ConvertAll(HazardSpawnAreaList, x => { converter.Convert(x, out MapEntityId result); return result; }) };

    [Inspector.DynamicCollection]
    [LocalReference]
    public global::EntityPrototype[] HazardSpawnAreaList = System.Array.Empty<global::EntityPrototype>();
  }
}
