using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="TrapDoor_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTrapDoor : EntityComponentBase<Quantum.Prototypes.TrapDoor_Prototype, Quantum.Prototypes.Unity.TrapDoor_Prototype>
{
}
