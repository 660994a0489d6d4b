using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="Shockwave_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentShockwave : EntityComponentBase<Quantum.Prototypes.Shockwave_Prototype, Quantum.Prototypes.Unity.Shockwave_Prototype>
{
}
