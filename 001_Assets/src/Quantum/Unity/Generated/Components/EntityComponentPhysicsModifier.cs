using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="PhysicsModifier_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentPhysicsModifier : EntityComponentBase<Quantum.Prototypes.PhysicsModifier_Prototype, Quantum.Prototypes.Unity.PhysicsModifier_Prototype>
{
}
