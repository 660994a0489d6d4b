using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="TrapDoorSwitch_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTrapDoorSwitch : EntityComponentBase<Quantum.Prototypes.TrapDoorSwitch_Prototype, Quantum.Prototypes.Unity.TrapDoorSwitch_Prototype>
{
}
