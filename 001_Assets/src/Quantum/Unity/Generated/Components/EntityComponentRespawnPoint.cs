using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="RespawnPoint_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentRespawnPoint : EntityComponentBase<Quantum.Prototypes.RespawnPoint_Prototype, Quantum.Prototypes.Unity.RespawnPoint_Prototype>
{
}
