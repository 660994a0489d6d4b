/*
 * Puts one PhysicsCallbacks3D prototype on a GameObject; Unity also adds the 3D collider component
 * it requires.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(EntityComponentPhysicsCollider3D))]
public class EntityComponentPhysicsCallbacks3D : EntityComponentBase<Quantum.Prototypes.PhysicsCallbacks3D_Prototype> {
}
