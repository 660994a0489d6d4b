/*
 * Puts a single PhysicsCollider3D prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentPhysicsCollider3D : EntityComponentBase<Quantum.Prototypes.PhysicsCollider3D_Prototype> {
}
