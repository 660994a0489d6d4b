using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="RaceGameModeManager_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentRaceGameModeManager : EntityComponentBase<RaceGameModeManager_Prototype>
{
}
