using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="Trigger_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTrigger : EntityComponentBase<Quantum.Prototypes.Trigger_Prototype, Quantum.Prototypes.Unity.Trigger_Prototype>
{
}
