using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="RocketLauncher_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentRocketLauncher : EntityComponentBase<Quantum.Prototypes.RocketLauncher_Prototype, Quantum.Prototypes.Unity.RocketLauncher_Prototype>
{
}
