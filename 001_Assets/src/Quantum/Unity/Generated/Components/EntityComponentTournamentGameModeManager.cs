using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="TournamentGameModeManager_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTournamentGameModeManager : EntityComponentBase<TournamentGameModeManager_Prototype>
{
}
