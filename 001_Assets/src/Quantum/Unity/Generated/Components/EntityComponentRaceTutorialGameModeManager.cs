using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="RaceTutorialGameModeManager_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentRaceTutorialGameModeManager : EntityComponentBase<RaceTutorialGameModeManager_Prototype>
{
}
