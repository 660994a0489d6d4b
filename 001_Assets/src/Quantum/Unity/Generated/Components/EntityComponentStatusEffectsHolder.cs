using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="StatusEffectsHolder_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentStatusEffectsHolder : EntityComponentBase<Quantum.Prototypes.StatusEffectsHolder_Prototype, Quantum.Prototypes.Unity.StatusEffectsHolder_Prototype>
{
}
