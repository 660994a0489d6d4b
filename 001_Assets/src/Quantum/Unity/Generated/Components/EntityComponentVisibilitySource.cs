using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="VisibilitySource_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentVisibilitySource : EntityComponentBase<Quantum.Prototypes.VisibilitySource_Prototype, Quantum.Prototypes.Unity.VisibilitySource_Prototype>
{
}
