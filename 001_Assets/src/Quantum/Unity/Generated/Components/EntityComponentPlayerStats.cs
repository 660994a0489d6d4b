using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="PlayerStats_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentPlayerStats : EntityComponentBase<Quantum.Prototypes.PlayerStats_Prototype, Quantum.Prototypes.Unity.PlayerStats_Prototype>
{
}
