using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="SpeedRunnersNPC_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentSpeedRunnersNPC : EntityComponentBase<Quantum.Prototypes.SpeedRunnersNPC_Prototype, Quantum.Prototypes.Unity.SpeedRunnersNPC_Prototype>
{
}
