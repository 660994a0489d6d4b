/*
 * Puts a single NavMeshAvoidanceObstacle prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentNavMeshAvoidanceObstacle : EntityComponentBase<Quantum.Prototypes.NavMeshAvoidanceObstacle_Prototype> {
}
