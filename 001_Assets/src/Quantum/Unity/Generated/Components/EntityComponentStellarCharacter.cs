using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="StellarCharacter_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentStellarCharacter : EntityComponentBase<Quantum.Prototypes.StellarCharacter_Prototype, Quantum.Prototypes.Unity.StellarCharacter_Prototype>
{
}
