using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="VisualShake_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentVisualShake : EntityComponentBase<Quantum.Prototypes.VisualShake_Prototype, Quantum.Prototypes.Unity.VisualShake_Prototype>
{
}
