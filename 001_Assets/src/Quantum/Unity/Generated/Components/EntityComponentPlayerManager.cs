using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="PlayerManager_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentPlayerManager : EntityComponentBase<PlayerManager_Prototype>
{
}
