using Quantum;
using Quantum.Prototypes;

/// <summary>
/// An Entity Component for <see cref="View_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentView : EntityComponentBase<View_Prototype>
{
}
