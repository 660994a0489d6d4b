using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="TriggerPolygonShape_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentTriggerPolygonShape : EntityComponentBase<TriggerPolygonShape_Prototype>
{
}
