using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="VisibilityTarget_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentVisibilityTarget : EntityComponentBase<Quantum.Prototypes.VisibilityTarget_Prototype, Quantum.Prototypes.Unity.VisibilityTarget_Prototype>
{
}
