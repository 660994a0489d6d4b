using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="SimpleLineRenderer_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentSimpleLineRenderer : EntityComponentBase<Quantum.Prototypes.SimpleLineRenderer_Prototype, Quantum.Prototypes.Unity.SimpleLineRenderer_Prototype>
{
}
