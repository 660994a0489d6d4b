using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="SpeedRunnersItem_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentSpeedRunnersItem : EntityComponentBase<Quantum.Prototypes.SpeedRunnersItem_Prototype, Quantum.Prototypes.Unity.SpeedRunnersItem_Prototype>
{
}
