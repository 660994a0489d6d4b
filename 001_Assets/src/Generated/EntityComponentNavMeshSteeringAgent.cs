using Quantum;
using UnityEngine;

/// <summary>
/// Puts a single NavMeshSteeringAgent prototype on a GameObject.
/// </summary>
[DisallowMultipleComponent]
public class EntityComponentNavMeshSteeringAgent : EntityComponentBase<Quantum.Prototypes.NavMeshSteeringAgent_Prototype> {
}
