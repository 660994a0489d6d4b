/*
 * Puts a single NavMeshAvoidanceAgent prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentNavMeshAvoidanceAgent : EntityComponentBase<Quantum.Prototypes.NavMeshAvoidanceAgent_Prototype> {
}
