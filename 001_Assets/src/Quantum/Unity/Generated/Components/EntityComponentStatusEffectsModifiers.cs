using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="StatusEffectsModifiers_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentStatusEffectsModifiers : EntityComponentBase<Quantum.Prototypes.StatusEffectsModifiers_Prototype, Quantum.Prototypes.Unity.StatusEffectsModifiers_Prototype>
{
}
