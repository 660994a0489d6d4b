using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="TriggerSphereShape_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTriggerSphereShape : EntityComponentBase<TriggerSphereShape_Prototype>
{
}
