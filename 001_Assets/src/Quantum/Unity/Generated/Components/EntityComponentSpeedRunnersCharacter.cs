using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="SpeedRunnersCharacter_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentSpeedRunnersCharacter : EntityComponentBase<Quantum.Prototypes.SpeedRunnersCharacter_Prototype, Quantum.Prototypes.Unity.SpeedRunnersCharacter_Prototype>
{
}
