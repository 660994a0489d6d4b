using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="SpeedRunnersBlastzone_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentSpeedRunnersBlastzone : EntityComponentBase<SpeedRunnersBlastzone_Prototype>
{
}
