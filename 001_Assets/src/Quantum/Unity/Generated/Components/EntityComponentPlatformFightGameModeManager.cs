using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="PlatformFightGameModeManager_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentPlatformFightGameModeManager : EntityComponentBase<PlatformFightGameModeManager_Prototype>
{
}
