using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="RoomMember_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentRoomMember : EntityComponentBase<Quantum.Prototypes.RoomMember_Prototype, Quantum.Prototypes.Unity.RoomMember_Prototype>
{
}
