using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="TrainingGameModeManager_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTrainingGameModeManager : EntityComponentBase<TrainingGameModeManager_Prototype>
{
}
