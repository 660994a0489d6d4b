using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="StellarNPC_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentStellarNPC : EntityComponentBase<Quantum.Prototypes.StellarNPC_Prototype, Quantum.Prototypes.Unity.StellarNPC_Prototype>
{
}
