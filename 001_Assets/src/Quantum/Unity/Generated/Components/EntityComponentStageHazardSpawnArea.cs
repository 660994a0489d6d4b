using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="StageHazardSpawnArea_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentStageHazardSpawnArea : EntityComponentBase<StageHazardSpawnArea_Prototype>
{
}
