using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="Rocket_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentRocket : EntityComponentBase<Quantum.Prototypes.Rocket_Prototype, Quantum.Prototypes.Unity.Rocket_Prototype>
{
}
