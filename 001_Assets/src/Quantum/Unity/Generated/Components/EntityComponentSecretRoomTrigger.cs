using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="SecretRoomTrigger_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentSecretRoomTrigger : EntityComponentBase<SecretRoomTrigger_Prototype>
{
}
