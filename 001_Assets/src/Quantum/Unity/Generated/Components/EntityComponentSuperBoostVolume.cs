using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="SuperBoostVolume_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentSuperBoostVolume : EntityComponentBase<Quantum.Prototypes.SuperBoostVolume_Prototype, Quantum.Prototypes.Unity.SuperBoostVolume_Prototype>
{
}
