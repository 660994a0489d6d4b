using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="VelocityModifier_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentVelocityModifier : EntityComponentBase<Quantum.Prototypes.VelocityModifier_Prototype, Quantum.Prototypes.Unity.VelocityModifier_Prototype>
{
}
