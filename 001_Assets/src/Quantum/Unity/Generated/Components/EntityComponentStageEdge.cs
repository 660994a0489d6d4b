using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="StageEdge_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentStageEdge : EntityComponentBase<Quantum.Prototypes.StageEdge_Prototype, Quantum.Prototypes.Unity.StageEdge_Prototype>
{
}
