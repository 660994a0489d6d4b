/*
 * Puts one HazardsRaceGameModeManager prototype on a GameObject, paired with its Unity-side
 * prototype type.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentHazardsRaceGameModeManager : EntityComponentBase<Quantum.Prototypes.HazardsRaceGameModeManager_Prototype, Quantum.Prototypes.Unity.HazardsRaceGameModeManager_Prototype> {
}
